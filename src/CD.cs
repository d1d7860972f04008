/*
 * Holds the resource paths of the UI panels as static strings, which views pass to
 * To.ins().OpenPanel and which also serve as keys in To.viewdic.
 */
using UnityEngine;

class CD
{
	/// <summary>
	/// 定义窗口
	/// </summary> 
    public static string MainView = "UI/MainView";
    public static string PlayView = "UI/PlayView";
    public static string SettingView = "UI/SettingView";
    public static string StopView = "UI/StopView";
    public static string SkinView = "UI/SkinView";
    public static string LevelView = "UI/LevelView";
    public static string LoseView = "UI/LoseView";
    public static string WinView = "UI/WinView";
    public static string FuhuoView = "UI/FuhuoView";

}
