/// <summary>
/// Has no members of its own; all of its behaviour comes from KNGUIWidget.
/// </summary>
public class KBottomWidget : KNGUIWidget
{
}
