// The other screens: GUI_1 (title), levelSelect, Reward (medals), Collection and Help.
using UnityEngine;

public static partial class Host
{
    static void BuildTitle() { }
    static void BuildLevelSelect() { }
    static void BuildReward() { }
    static void BuildCollection() { }
    static void BuildHelp() { }
}
