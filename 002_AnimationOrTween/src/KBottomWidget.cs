public class KBottomWidget : KNGUIWidget
{
}
