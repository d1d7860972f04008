/*
 * Keeps one lazily created, shared instance of per-run values and saved values. The constructor
 * reads the saved values from PlayerPrefs. A stored zero for max level, skin number or any switch
 * is first replaced by 1 and then read back. StateChange(1) resets the per-run counters when a
 * level starts. States 2 and 3 only set state, which other classes read to tell whether play is
 * running.
 */
using UnityEngine;
class Data
{
	static Data _ins;
	public int state;
	public int fuhuocishu;
    public int Maxlevel;
    public int shake_on_off;
    public int sound_on_off;
    public int bgm_on_off;
    public int skinnum;
    public bool super;
    public bool fuhuo_;
    public int nowPlayLevel;
    public int money;
    public int score;
    public int All_score;
    public int energy;
    public int wa_state;
    public static Data ins() {
		if (_ins == null) {
			_ins= new Data();
		}
		return _ins;
	}

	public Data(){
        setting();
	}

	/// <summary>
	/// Case 1 gives one fuhuocishu, clears score, energy, All_score and fuhuo_, and sets wa_state
	/// to 4. Cases 2 and 3 only set state. Case 4 and any other value change nothing.
	/// </summary>
	public void StateChange (int state){
		switch(state)
		{
		    case 1:
				ins().fuhuocishu = 1;
				ins().state = 1;
				ins().score = 0;
                ins().wa_state = 4;
                ins().energy = 0;
                ins().All_score = 0;
                ins().fuhuo_ = false;
                break;
			case 2:
				ins().state = 2;
				break;
			case 3:
				ins().state = 3;
				break;
			case 4:
				break;
		}
	}
    /// <summary>
    /// Whatever was stored before, the call ends with both the field and the Maxlevel key at i.
    /// </summary>
    public void setMaxlevel(int i) {
        if (PlayerPrefs.GetInt("Maxlevel") == 0) {
            PlayerPrefs.SetInt("Maxlevel", 1);
            ins().Maxlevel = 1;
        }
        ins().Maxlevel = i;
        PlayerPrefs.SetInt("Maxlevel", i);
    }
    private void setting() {
        if (PlayerPrefs.GetInt("Maxlevel") == 0) {
            PlayerPrefs.SetInt("Maxlevel", 1);
            this.Maxlevel = 1;
        }
        // The value is read back after the zero check, so a fresh install gets 1 and a saved level
        // is kept.
        this.Maxlevel = PlayerPrefs.GetInt("Maxlevel");
        if (PlayerPrefs.GetInt("skinnum") == 0) {
            PlayerPrefs.SetInt("skinnum", 1);
            this.skinnum = 1;
        }
        // The skin is read back the same way, so the stored value, never 0, decides the colour
        // that To.color_change picks.
        this.skinnum = PlayerPrefs.GetInt("skinnum");
        if (PlayerPrefs.GetInt("money") == 0) {
            PlayerPrefs.SetInt("money", 0);
        }
        this.money = PlayerPrefs.GetInt("money");
        if (PlayerPrefs.GetInt("sound") == 0) {
            PlayerPrefs.SetInt("sound", 1);
            ins().sound_on_off = 1;
            Debug.Log("初始化声效为开");
        }
        if (PlayerPrefs.GetInt("bgm") == 0) {
            PlayerPrefs.SetInt("bgm", 1);
            ins().bgm_on_off = 1;
            Debug.Log("初始化背景音乐为开");
        }
        if (PlayerPrefs.GetInt("shake") == 0) {
            PlayerPrefs.SetInt("shake", 1);
            ins().shake_on_off = 1;
            Debug.Log("初始化震动为开");
        }
        this.sound_on_off = PlayerPrefs.GetInt("sound");
        this.bgm_on_off = PlayerPrefs.GetInt("bgm");
        this.shake_on_off = PlayerPrefs.GetInt("shake");
    }

}
