/*
 * Lists widget identifiers as an enum; declaration order assigns values, starting with TopBar at
 * zero.
 */
using UnityEngine;

namespace milaTor.Widget
{
    public enum WidgetName
    {
        TopBar,
        ShopPanle,
        SettingPanel,
        DailyPanel,
        LevelSelectPanel,
        FirstPuechasePanel,
        FirstPuechaseTipPanel,

    }
}
