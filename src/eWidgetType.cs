/// <summary>
/// Widget kinds passed to OpenWidget, as the shop button does with kShopWidget.
/// </summary>
public enum eWidgetType
{
	kMessageWidget,
	kShopWidget,
}
