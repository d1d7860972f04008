/*
 * Collects the string keys under which EventManager registers and fires listeners. A sender and a
 * receiver must use the same constant, because the manager matches keys as plain dictionary
 * strings.
 */
using UnityEngine;

/// <summary>
/// event const
/// </summary>
class EventConst
{
    public const string play_win_sound = "win_sound";//播放胜利的声音
    public const string play_gameover_sound = "gameover_sound";//播放失败的声音
    public const string play_po_sound = "po_sound";
    public const string play_die_sound = "die_sound";
    public const string play_stop_sound = "stop_sound";//播放停止的声音
    public const string bgm_on_off = "bgm_on_off";//背景音乐切换
    public const string setbtn_pos = "setbtn_pos";//地图移动
    public const string repos_stop_pos = "repos_stop_pos";//设置的时候暂停
    public const string money_up = "money_up";//增加金钱
    public const string win_star = "win_star";//当前关卡获得星数
    public const string play_view_text = "play_view_text";//分数改变
    public const string play_level_text = "play_level_text";//关卡名字改变
    public const string Game_obj_num = "Game_obj_num";//计算总分
    public const string choose_view_updata = "choose_view_updata";//关卡面板的切换
    public const string color_change = "color_change";//改变米老鼠颜色
    public const string shake = "shake";//震动
    /// <summary>
    /// To.Load_Level fires this so that gamer cancels any running booster before a new level is
    /// built.
    /// </summary>
    public const string nobooster = "nobooster";
}
