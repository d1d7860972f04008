/*
 * Controls the player's shape during a run. While Data's state is 2, it moves the camera and wa
 * upward each frame and casts a ray from startpos to react to what lies ahead. Holding the screen
 * outside UI sizes wa by the hashira tag it meets and collects tagged pickups as particle effects.
 * Releasing resets wa to its largest size. FinishMesh ends the run and grades score against
 * All_score, the layer-8 count this class takes on Game_obj_num. The nobooster event stops the
 * five-second booster.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class gamer : MonoBehaviour
{
    public GameObject hi;
    /// <summary>
    /// This static flag is checked before every ad call here and in To.Load_Level. getads_o_x only
    /// logs it and returns it.
    /// </summary>
    public static bool ads_o_x=true;
    public Transform cemera;
    public GameObject wa;
    public Transform startpos;
    public static string corn = "par/corn";
    public static string money = "par/money";
    public static string target26 = "par/target26";
    public static string rose = "par/rose";
    public static string leaf = "par/leaf";
    public static string target13 = "par/target13";
    public static string target34 = "par/target34";
    public static string kusa = "par/kusa";
    public static string die = "die";
    public static string banana = "par/banana_p";
    public static string pear = "par/pear_p";
    public static string caomei = "par/caomei_p";
    public static string apple = "par/apple_p";
    public Transform par_pos;
    Material ma;
    public Mesh bos;
    public Mesh normal;
    /// <summary>
    /// Set in Start to the instance that started most recently.
    /// </summary>
    public static gamer ins;
    private AndroidUtil androidUtil;
    public Transform comment;//好评ocx
    /// <summary>
    /// Holds the running booster coroutine so that nobooster can stop it.
    /// </summary>
    Coroutine boost;
    /// <summary>
    /// Reads the saved values with defaults of 1, or 0 for money, without writing anything back.
    /// </summary>
    private void inst() {
        Data.ins().Maxlevel = PlayerPrefs.GetInt("Maxlevel", 1);
        Data.ins().skinnum = PlayerPrefs.GetInt("skinnum",1);
        Data.ins().money = PlayerPrefs.GetInt("money",0);
        Data.ins().sound_on_off = PlayerPrefs.GetInt("sound",1);
        Data.ins().bgm_on_off = PlayerPrefs.GetInt("bgm",1);
        Data.ins().shake_on_off = PlayerPrefs.GetInt("shake",1);
    }
    void changeMesh() {
        GetComponent<MeshFilter>().mesh = bos;
    }
    void changenormal() {
        GetComponent<MeshFilter>().mesh = normal;
    }
    /// <summary>
    /// Registers the handlers that To.Load_Level fires. OnDestroy removes them, so a destroyed
    /// instance is no longer called.
    /// </summary>
    void Start()
    {
        ins = this;
        androidUtil = GameObject.Find("androidReceiverObj").GetComponent<AndroidUtil>();
        EventManager.getIns().addEventListener(EventConst.nobooster, nobooster);
        EventManager.getIns().addEventListener(EventConst.Game_obj_num, startgame);
        cemera = GameObject.Find("Camera").transform;
        par_pos = GameObject.Find("GameScene").transform;
    }
    
    void Update()
    {
        // Only state 2 moves and checks. StateChange(1) from Load_Level sets 1, so play waits
        // until state becomes 2, and the end of a run sets 3, which stops both.
        if (Data.ins().state == 2) {
            sizechange();
            move();
        }
    }
    /// <summary>
    /// State becomes 3 at once; the win sound follows, and the shake comes 0.3 seconds after it.
    /// The caller handles the win panel and the rewards.
    /// </summary>
    public IEnumerator Gamewin() {
        Data.ins().StateChange(3);
        EventManager.getIns().excute(EventConst.play_win_sound, null);
        yield return new WaitForSeconds(0.3f);
        EventManager.getIns().excute(EventConst.shake, null);
    }
    /// <summary>
    /// Hides this renderer at once. The lose panel and a money_up of 5 come half a second later,
    /// and the shake 0.3 seconds after that.
    /// </summary>
    public IEnumerator GameOver() {
        Data.ins().StateChange(3);
        GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(0.5f);
        EventManager.getIns().excute(EventConst.play_gameover_sound, null);
        Debug.Log("调试");
        To.ins().OpenPanel(CD.LoseView);
        EventManager.getIns().excute(EventConst.money_up,5);
        yield return new WaitForSeconds(0.3f);
        EventManager.getIns().excute(EventConst.shake, null);
    }

    public bool getads_o_x() {
        Debug.Log("ox"+ads_o_x);
        return ads_o_x;
    }
    void move() {//玻璃往上走
        // 4.2 units a second (0.07 a frame at 60 frames a second), whatever the frame rate; camera
        // and shape move together.
        cemera.position += new Vector3(0, 4.2f * Time.deltaTime, 0);
        wa.transform.position += new Vector3(0, 4.2f * Time.deltaTime, 0);
    }
    void sizechange() {
        RaycastHit hit;
        // The ray starts at startpos, points along its negative right axis and reports the nearest
        // collider, with no length limit.
        if (Physics.Raycast(new Ray(startpos.position, -startpos.right), out hit))
        {
            // Collisions and pickups count only while the screen is held outside UI and the
            // booster is off; while the booster is on, create_par is called below without the hold
            // check. A danger is handled here alone, and a hit that starts the booster is not
            // collected a second time.
            if (!To.ins().IsPointerOverGameObject(Input.mousePosition) && Input.GetMouseButton(0) && !Data.ins().super) {
                if (hit.collider.tag == "danger")
                {
                    Data.ins().StateChange(3);
                    GameObject obj;
                    // The die effect takes wa's current material on every child so the debris
                    // matches the skin. This needs a Renderer on each child.
                    obj = Instantiate(Resources.Load("die") as GameObject, transform.position, transform.rotation, par_pos);
                    ma = GameObject.Find("wa").GetComponent<Renderer>().material;
                    foreach (var m in obj.GetComponentsInChildren<Transform>()) {
                        m.GetComponent<Renderer>().material = ma;
                    }
                    obj.GetComponent<ParticleSystem>().Play();
                    EventManager.getIns().excute(EventConst.play_die_sound, null);
                    // If a revive is left (fuhuocishu above 0), the revive panel opens. Otherwise
                    // an interstitial ad may show and GameOver runs. The return skips the finish
                    // checks for this frame.
                    if (Data.ins().fuhuocishu > 0)
                    {
                        To.ins().OpenPanel(CD.FuhuoView);
                    }
                    else {
                        try
                        {
                            if (ads_o_x)
                            {
                                Debug.Log("插屏");
                                AndroidUtil.showPauseAd(false,0);
                            }
                        }
                        catch (System.Exception e)
                        {
                            Debug.Log("调用插屏广告失败");
                        }
                        StartCoroutine(GameOver());
                    }
                    GameObject.Find("wa").GetComponent<Renderer>().enabled = false;
                    return;
                }
                // Each pillar tag scales wa over 0.1 seconds and records its size as wa_state 1 to
                // 3. A smaller previous wa_state only logs.
                if (hit.collider.tag == "hashira1")
                {
                    wa.transform.DOScale(new Vector3(1f, 1f, 1.5f), 0.1f);
                    Data.ins().wa_state = 1;
                }
                else if (hit.collider.tag == "hashira2")
                {
                    if (Data.ins().wa_state < 2) {
                        Debug.Log("die");
                    }
                    wa.transform.DOScale(new Vector3(1.5f, 1.5f, 2f), 0.1f);
                    Data.ins().wa_state = 2;
                }
                else if (hit.collider.tag == "hashira3")
                {
                    if (Data.ins().wa_state < 3)
                    {
                        Debug.Log("die");
                    }
                    wa.transform.DOScale(new Vector3(2.5f, 2.5f, 2.5f), 0.1f);
                    Data.ins().wa_state = 3;
                }
                create_par(hit);
            }
            else if (Data.ins().super)
            {
                // With the booster on, every hit goes straight to create_par. There wa_state is
                // still 4, so a danger object is destroyed instead of ending the run.
                create_par(hit);
            }
            // Finish and FinishMesh are checked whether or not the screen is held. Passing Finish
            // with more than half of All_score plays its effect once, because removing its
            // collider stops later rays from hitting it.
            if (hit.collider.tag == "Finish")
            {
                if (Data.ins().score > Data.ins().All_score * 0.5f)
                {
                    Destroy(hit.collider.GetComponent<Collider>());
                    hit.collider.gameObject.GetComponent<ParticleSystem>().Play();
                }
                Debug.Log("到达终点");
            }
            else if (hit.collider.tag == "FinishMesh")
            {
                Data.ins().StateChange(3);
                // Grading uses fractions of All_score: at least 90 percent gives 3 stars and 30
                // money, at least 70 percent gives 2 stars and 20, and at least 50 percent gives 1
                // star and 10. Example: with All_score 40, a score of 30 is 75 percent, so 2
                // stars.
                if (Data.ins().score >= Data.ins().All_score * 0.5f)
                {
                    try
                    {
                        if (ads_o_x)
                        {
                            Debug.Log("好评广告 === callAndroid actionCode: ");
                            androidUtil.showResultAd(comment, false, 0f);
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.Log("调用好评广告失败");
                    }
                    StartCoroutine(Gamewin());
                    Debug.Log("当前关卡" + Data.ins().nowPlayLevel);
                    To.ins().OpenPanel(CD.WinView);
                    if (Data.ins().score >= Data.ins().All_score * 0.9f)
                    {
                        EventManager.getIns().excute(EventConst.win_star, 3);
                        EventManager.getIns().excute(EventConst.money_up, 30);
                        To.ins().updataLevel(Data.ins().nowPlayLevel, 3);
                    }
                    else if (Data.ins().score >= Data.ins().All_score * 0.7f)
                    {
                        EventManager.getIns().excute(EventConst.win_star, 2);
                        EventManager.getIns().excute(EventConst.money_up, 20);
                        To.ins().updataLevel(Data.ins().nowPlayLevel, 2);
                    }
                    else
                    {
                        EventManager.getIns().excute(EventConst.win_star, 1);
                        EventManager.getIns().excute(EventConst.money_up, 10);
                        To.ins().updataLevel(Data.ins().nowPlayLevel, 1);
                    }
                    // The saved max level moves to the next level only when this was the highest
                    // level reached, capped at 66. Winning level 66 stores 66, and replaying an
                    // earlier level changes nothing.
                    if (Data.ins().nowPlayLevel + 1 <= 66 && Data.ins().nowPlayLevel >= Data.ins().Maxlevel)
                    {
                        Data.ins().setMaxlevel(Data.ins().nowPlayLevel + 1);
                        Debug.Log("设置最大关卡");
                    }
                    else if (Data.ins().nowPlayLevel + 1 > 66)
                    {
                        Data.ins().setMaxlevel(66);
                    }
                }
                else if (Data.ins().score < Data.ins().All_score * 0.5f)
                {
                    // Below half, the run counts as lost.
                    StartCoroutine(GameOver());
                    try
                    {
                        if (ads_o_x)
                        {
                            Debug.Log("插屏");
                            AndroidUtil.showPauseAd(false, 0);
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.Log("调用插屏广告失败");
                    }
                    To.ins().OpenPanel(CD.LoseView);
                }
            }
        }
        // With no touch, or with a touch over UI, wa returns to size 3.4 and wa_state 4. This runs
        // every frame, even when the ray hits nothing.
        if(Input.touchCount == 0 || (Input.touchCount > 0 && To.ins().IsPointerOverGameObject(Input.mousePosition))) {
            wa.transform.DOScale(new Vector3(3.4f, 3.4f, 3.4f), 0.1f);
            Data.ins().wa_state = 4;
        }
    }
    /// <summary>
    /// Counts the active transforms under GameScene, GameScene included, whose layer is 8, and
    /// stores the count as All_score, the total that score is graded against.
    /// </summary>
    private void startgame(object o) {
        Transform[] objs = GameObject.Find("GameScene").GetComponentsInChildren<Transform>();
        int num = 0;
        int num_1 = 0;
        Data.ins().All_score = 0;
        for (num_1 = 0; num_1 < objs.Length; num_1++)
        {
            if (objs[num_1].gameObject.layer == 8)
            {
                num++;
            }
        }
        Data.ins().All_score = num;
    }
    /// <summary>
    /// Dispatches on the hit collider's tag. Corn and rose use routine, and the other pickup tags
    /// use routine_2, each followed by play_view_text. Unlisted tags do nothing here.
    /// </summary>
    void create_par(RaycastHit hit)
    {
        switch (hit.collider.tag)
        {
            case "danger":
                // This case is reached only with the booster on, because outside it sizechange
                // returns first on danger. So wa_state is 4 and the danger object is removed
                // through routine with the die effect.
                if (Data.ins().wa_state != 4)
                {
                    Data.ins().StateChange(3);
                    var obj = Instantiate(Resources.Load("die") as GameObject, transform.position, transform.rotation, par_pos);
                    ma = GameObject.Find("wa").GetComponent<Renderer>().material;
                    Transform[] objs=obj.GetComponentsInChildren<Transform>();
                    for(int i = 0; i < objs.Length; i++)
                    {
                        objs[i].GetComponent<Renderer>().material = ma;
                    }
                    obj.GetComponent<ParticleSystem>().Play();
                    EventManager.getIns().excute(EventConst.play_die_sound, null);
                    // Here the revive panel also requires at least 50 money.
                    if (Data.ins().fuhuocishu > 0 && Data.ins().money >= 50)
                    {
                    To.ins().OpenPanel(CD.FuhuoView);
                    }
                    GameObject.Find("wa").GetComponent<Renderer>().enabled = false;
                }
                else if (Data.ins().super)
                {
                    routine(die, hit);
                }
                break;
            case "corn":
                routine(corn, hit);
                EventManager.getIns().excute(EventConst.play_view_text, null);
                break;
            case "money":
                routine_2(money, hit);
                EventManager.getIns().excute(EventConst.play_view_text, null);
                break;
            case "target26":
                routine_2(target26,hit);
                EventManager.getIns().excute(EventConst.play_view_text, null);
                break;
            case "rose":
                routine(rose, hit);
                EventManager.getIns().excute(EventConst.play_view_text, null);
                break;
            case "leaf":
                routine_2(leaf, hit);
                EventManager.getIns().excute(EventConst.play_view_text, null);
                break;
            case "target13":
                routine_2(target13, hit);
                EventManager.getIns().excute(EventConst.play_view_text, null);
                break;
            case "target34":
                routine_2(target34, hit);
                EventManager.getIns().excute(EventConst.play_view_text, null);
                break;
            case "kusa":
                routine_2(kusa, hit);
                EventManager.getIns().excute(EventConst.play_view_text, null);
                break;
            case "banana":
                routine_2(banana, hit);
                EventManager.getIns().excute(EventConst.play_view_text, null);
                break;
            case "pear":
                routine_2(pear, hit);
                EventManager.getIns().excute(EventConst.play_view_text, null);
                break;
            case "caomei":
                routine_2(caomei, hit);
                EventManager.getIns().excute(EventConst.play_view_text, null);
                break;
            case "apple":
                routine_2(apple, hit);
                EventManager.getIns().excute(EventConst.play_view_text, null);
                break;
        }
        // Only an exact value of 25 starts the booster, so energy that skips past 25 never
        // triggers it, and a running booster is not started again.
        if (Data.ins().energy == 25 && !Data.ins().super) {
            boost = StartCoroutine(booster());
        }
    }
    /// <summary>
    /// Copies the hit object's material onto every particle child, trails included, so each child
    /// needs a ParticleSystemRenderer. The hit object is destroyed, and des removes the effect one
    /// second later.
    /// </summary>
    void routine(string name, RaycastHit other)
    {
        GameObject obj;
        obj = Instantiate(Resources.Load(name) as GameObject, other.transform.position, transform.rotation, par_pos);
        ma = other.collider.gameObject.GetComponent<Renderer>().material;
        Transform[] objs = obj.GetComponentsInChildren<Transform>();
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i].GetComponent<Renderer>().material = ma;
            objs[i].GetComponent<ParticleSystemRenderer>().trailMaterial=ma;
        }
        obj.GetComponent<ParticleSystem>().Play();
        StartCoroutine(des(obj));
        Destroy(other.collider.gameObject);
    }
    /// <summary>
    /// Unlike routine, sets the material on the effect's root only.
    /// </summary>
    void routine_2(string name, RaycastHit other)
    {
        GameObject obj;
        obj = Instantiate(Resources.Load(name) as GameObject, other.transform.position, transform.rotation, par_pos);
        ma = other.collider.gameObject.GetComponent<Renderer>().material;
        obj.GetComponent<Renderer>().material = ma;
        obj.GetComponent<ParticleSystem>().Play();
        StartCoroutine(des(obj));
        Destroy(other.collider.gameObject);
    }
    public IEnumerator des(GameObject ob) {
        yield return new WaitForSeconds(1f);
        Destroy(ob);
    }
    /// <summary>
    /// For five seconds, shows the hi effect, swaps in the bos mesh, sets super and keeps wa_state
    /// at 4. Afterwards energy returns to 0, so reaching exactly 25 again can restart the booster.
    /// </summary>
    public IEnumerator booster() {//无敌一会
        changeMesh();
        Data.ins().super = true;
        Data.ins().wa_state = 4;
        wa.transform.DOScale(new Vector3(3.4f, 3.4f, 3.4f), 0.1f);
        hi.SetActive(true);
        hi.GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(5f);
        hi.SetActive(false);
        hi.GetComponent<ParticleSystem>().Stop();
        Data.ins().energy = 0;
        Data.ins().super = false;
        changenormal();
    }

    /// <summary>
    /// Cancels a booster at once, its coroutine too; Load_Level fires it so no booster carries
    /// into a new level.
    /// </summary>
    public void nobooster(object aa) {
        if (boost != null) StopCoroutine(boost);
        hi.SetActive(false);
        hi.GetComponent<ParticleSystem>().Stop();
        Data.ins().energy = 0;
        Data.ins().super = false;
        changenormal();
    }

    private void OnDestroy()
    {
        EventManager.getIns().removeHandler(EventConst.Game_obj_num, startgame);
        EventManager.getIns().removeHandler(EventConst.nobooster, nobooster);
    }
}
