/*
 * Declares no members of its own; all behaviour comes from KNGUIWidget.
 */
using UnityEngine;

public class KUIWidgetForTest : KNGUIWidget {
}
