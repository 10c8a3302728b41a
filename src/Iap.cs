/*
 * Handles in-app purchases and the shop overlays. loadShop pauses the level or the game,
 * instantiates a shop prefab as a child of this object and wires up its buttons. Each buy button
 * carries a data.iapData row index in messageName, which toBuy sends to the Android activity.
 * buySuccess only records the id and sets a flag, so updateBuyResult applies the purchase on the
 * next Update: it adds hp and torches, raises the saved level or reopens a pending shop, and then
 * saves. layerShop holds the single open overlay that all these paths share.
 */
using UnityEngine;
using Umeng;

public class Iap : MonoBehaviour {
    /// <summary>
    /// Set in Start, so it stays null until this component has started.
    /// </summary>
    public static Iap m_instance;

    /// <summary>
    /// While true, a purchase that grants hp resumes the game through gameWinContinue, and closing
    /// the shop advances to the next level instead.
    /// </summary>
    public bool toContinueGame = false;
    /// <summary>
    /// While true, closing the shop resumes the game through gameWinContinue; a level purchase
    /// clears the flag.
    /// </summary>
    public bool toBuyLevel = false;
    /// <summary>
    /// Shop to reopen after a purchase or after the torch-shortage detour; shopId.none means there
    /// is nothing pending.
    /// </summary>
    public shopId m_lastshopId = shopId.none;

    [HideInInspector]
    public GameObject m_singleTorch;

	/// <summary>
	/// Level looked up in data.m_levelData to find the next chapter entry.
	/// </summary>
	public  int savaCurLevel = 0;

    /// <summary>
    /// Set by buySuccess and cleared by updateBuyResult, so each success is applied in exactly one
    /// frame.
    /// </summary>
    private bool m_buySuccess = false;
    /// <summary>
    /// The single open overlay. Each loadShop call replaces this reference, so the previous overlay
    /// must be destroyed first or it stays in the scene.
    /// </summary>
    private GameObject layerShop;
    /// <summary>
    /// Shop id from the last loadShop call; the lit button reads it to tell the single-torch option
    /// from the all-torches option.
    /// </summary>
    private shopId m_crushopid;
    /// <summary>
    /// Row of data.iapData for the last successful purchase. It is also read after the switch to
    /// decide whether to reopen the pending shop.
    /// </summary>
    public int m_curSmsId = -1;
    // Use this for initialization
    void Start () {
        m_instance = this;
    }
	
	// Update is called once per frame
	void Update () {
        // Purchase results are applied here in the frame loop rather than inside buySuccess.
        updateBuyResult();
	}

    public void toExit()
    {
        // Each bridge method here fetches UnityPlayer.currentActivity and calls the named Java
        // method on it.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.Log("to exit...");
                jo.Call("toExit");
            }
        }
    }

    public void showAds()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.Log("add ads......");
                jo.Call("showAds");
            }
        }
    }

    public void showTextTip(string tip)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("toTip", tip);
            }
        }
    }

    public void toBuy(int smsid)
    {
        // The attempt is logged to Umeng analytics, with the id as the label, before the request
        // goes to the activity.
        Umeng.Analytics.Event("tobuy", "" + smsid);
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.Log("tobuy smsid...... " + smsid);
                // The activity receives the row index as a string.
                jo.Call("toBuy", smsid.ToString());
            }
        }
    }

    public void login()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("login");
            }
        }
    }

    public string getAppid()
    {
        string appid = "test";
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // The id is fetched with a static call and then handed back to the activity's
                // getCurAppid in a second lookup; InitSDK passes the returned value to Umeng as
                // the channel id.
                appid = jo.CallStatic<string>("getAppid");
            }
        }
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("getCurAppid", appid);
            }
        }
        return appid; 
    }

    public void loginGame(string sss)
    {
        // Ignores the argument and shows the continue prompt only when a main instance exists.
        if(main.m_instance)
            main.m_instance.VshowContinue();
    }

    public void buySuccess(string smsid)
    {
        // int.Parse throws on a non-numeric id, and the flag below is then not set.
        m_curSmsId=int.Parse(smsid);
        m_buySuccess = true;

        Umeng.Analytics.Event("buyResult_success", smsid);
    }

    public void buyFail(string smsid)
    {
        Umeng.Analytics.Event("buyResult_fail", smsid);
    }

    /// <summary>
    /// Applies the purchase that buySuccess recorded. Columns 1 and 2 of an iapData row are the hp
    /// and torch amounts added, the same values the shop displays.
    /// </summary>
    void updateBuyResult()
    {
        if(m_buySuccess)
        {
            m_buySuccess = false;
            switch(m_curSmsId)
            {
                // Rows 0 to 5 are plain packs: they add hp and torches. If the shop was opened to
                // continue a game and the pack includes hp, the shop closes and the game resumes.
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                {
                    updateData("hp", data.iapData[m_curSmsId, 1]);
                    updateData("torch", data.iapData[m_curSmsId, 2]);

                    //continue game
                    if (game.m_instance && toContinueGame)
                    {
                        // A pack without hp does not resume the game, so the shop stays open.
                        if(data.iapData[m_curSmsId,1]!=0)
                        {
                            Destroy(layerShop);
                            toContinueGame = false;
                            game.m_instance.gameWinContinue();
                        }
                    }
                }break;
                // Rows 6 and 7 also set the saved maximum level to data.MAXLevel. On the level
                // screen they close the shop and reload the level scene.
                case 6:
                case 7:
                {
                    updateData("hp", data.iapData[m_curSmsId, 1]);
                    updateData("torch", data.iapData[m_curSmsId, 2]);
                    Utils.m_instance.m_saveMaxLevel = data.MAXLevel; 
                    if (level.m_instance)
                    {
                        Destroy(layerShop);
                        Utils.m_instance.LoadLevelAsync("level");
                    }

                    //continue game
                    if (game.m_instance && toContinueGame)
                    {
                        if (data.iapData[m_curSmsId,1] != 0)
                        {
                            Destroy(layerShop);
                            toContinueGame = false;
                            game.m_instance.gameWinContinue();
                        }
                    }
                }break;
                // Row 8 is the new-user reward. It is marked as bought and its buy button is
                // swapped for the bought tip, so loadShop later shows it as taken.
                case 8:
                {
                    updateData("hp", data.iapData[m_curSmsId, 1]);
                    updateData("torch", data.iapData[m_curSmsId, 2]);
                    Utils.m_instance.m_save_buyNewUserReward = true;
                    layerShop.transform.FindChild("data/item/btn_buy").gameObject.SetActive(false);
                    layerShop.transform.FindChild("data/item/buytip").gameObject.SetActive(true);

                   //continue game
                    if (game.m_instance && toContinueGame)
                    {
                        if (data.iapData[m_curSmsId,1] != 0)
                        {
                            Destroy(layerShop);
                            
                            toContinueGame = false;
                            game.m_instance.gameWinContinue();
                        }
                    }
                }break;
                // Row 9 buys the next chapter. The current and last played levels advance, and the
                // saved maximum becomes the entry after savaCurLevel in data.m_levelData. Example:
                // with entries 1, 11, 21 and savaCurLevel 11, the maximum becomes 21.
                case 9:
                {
                    //buy level
                    Utils.m_instance.m_cruPlayLevel++;
                    Utils.m_instance.m_lastPlayLevel++;
                    for (int i = 0; i < data.m_levelData.Length; i++)
                    {
                        if (data.m_levelData[i] == savaCurLevel)
                        {
                            Utils.m_instance.m_saveMaxLevel = data.m_levelData[i + 1];
                        }
                    }
                    toBuyLevel = false;
                    Destroy(layerShop);
                    Utils.m_instance.LoadLevelAsync("level");
                }break;
                // Row 10 sets the saved maximum to data.MAXLevel in one step and reloads the level
                // scene.
                case 10:
                {
                    //buy level
                    Utils.m_instance.m_saveMaxLevel = data.MAXLevel;
                    toBuyLevel = false;
                    Destroy(layerShop);
                    Utils.m_instance.LoadLevelAsync("level");
                } break;
                // Row 11 buys the tip; level.m_instance must exist here because it is used without
                // a check.
                case 11:
                {
                    Destroy(layerShop);
                    Utils.m_instance.m_save_buyTip = true;
                    level.m_instance.loadLayer_tip();
                }break;
            }

            // During a game the pause is lifted after any purchase. If the purchase granted
            // torches and m_lastshopId holds the shop that sent the player here, that shop is
            // reopened and the game is paused again.
            if (game.m_instance)
            {
                game.m_instance.m_pause = false;//resume game

                //buy point pause game
                if(data.iapData[m_curSmsId,2]!=0 &&m_lastshopId!=shopId.none)
                {
                    game.m_instance.m_pause = true;
                    Destroy(layerShop);
                    loadShop(m_lastshopId);
                    m_lastshopId = shopId.none;
                }
            }

            // Saves again after the switch so that level changes are stored along with the counts
            // updateData already saved.
            Utils.m_instance.saveData();
        }
    }

    /// <summary>
    /// Adds offsetdata to the saved hp or torch count, clamps it at zero, shows "x" plus the count
    /// on the tagged text mesh, and saves. Example: 3 torches with an offset of -5 gives 0.
    /// </summary>
    public  void updateData(string tag,int offsetdata)
    {
        // Without an object carrying the tag, the count is not changed and only the save below
        // runs.
        if (GameObject.FindGameObjectWithTag(tag))
        {
            GameObject go = GameObject.FindGameObjectWithTag(tag);
            if (go)
            {
                // The tag is matched again here; tags other than hp and torch change nothing.
                if (go.transform.tag == "hp")
                {
                    Utils.m_instance.m_save_hpData += offsetdata;
                    if (Utils.m_instance.m_save_hpData <= 0)
                    {
                        Utils.m_instance.m_save_hpData = 0;
                    }
                    go.GetComponent<tk2dTextMesh>().text = "x" + Utils.m_instance.m_save_hpData;
                }
                else if (go.transform.tag == "torch")
                {
                    Utils.m_instance.m_save_torchPropData += offsetdata;
                    if (Utils.m_instance.m_save_torchPropData <= 0)
                    {
                        Utils.m_instance.m_save_torchPropData = 0;
                    }
                    go.GetComponent<tk2dTextMesh>().text = "x" + Utils.m_instance.m_save_torchPropData;
                }
            }
        }

        Utils.m_instance.saveData();
    }

    public void initData()
    {
        // An offset of zero only refreshes both displays from the saved counts.
        updateData("hp", 0);
        updateData("torch", 0);
    }

    public  void loadShop(shopId crushopid)
    {
        // On the level screen the overlay flag is set; only when no level instance exists is the
        // game paused.
        m_crushopid = crushopid;
        if(level.m_instance)
        {
          level.m_instance.m_showLayer = true;
        }
        else if (game.m_instance)
        {
            game.m_instance.m_pause = true;
        }

        //load object
        switch (crushopid)
        {
            case shopId.buyTip:
                {
                    layerShop = Instantiate(Utils.m_instance.load("layer/buytip"));
                } break;
             case shopId.buyLevel:
                {
                   layerShop= Instantiate(Utils.m_instance.load("layer/buylevel"));
                } break;
            case shopId.reward:
                {
                    layerShop = Instantiate(Utils.m_instance.load("layer/buyreward"));
                } break;
            case shopId.buyLitSingleTorch:
            case shopId.buyLitAllTorchs:
                {
                    layerShop= Instantiate(Utils.m_instance.load("layer/buylit"));
                }break;
            default:
                {
                   layerShop= Instantiate(Utils.m_instance.load("layer/shop"));
                } break;
        }
        layerShop.transform.position = new Vector3(0, 0, transform.position.z - 30);
        layerShop.transform.parent = transform;
        // Every button in the overlay, inactive ones included, gets the shared handler before the
        // per-id setup below adds the buy handlers.
        initGameCommonBtn(layerShop.transform);

        // The message text depends on the shop id; for all torches it includes the cost,
        // game.m_instance.m_hjCount.
        switch (crushopid)
        {
            case shopId.buyLitSingleTorch:
                {
                   layerShop.transform.FindChild("data/item/title/mess/bar/text").GetComponent<UILabel>().text="是否消耗 1 个道具点燃当前火炬。";
                }break; 
             case shopId.buyLitAllTorchs:
                {
                    layerShop.transform.FindChild("data/item/title/mess/bar/text").GetComponent<UILabel>().text = "是否消耗 " + game.m_instance.m_hjCount + " 个道具点燃剩下的火炬。";
                }break; 
            case shopId.buyTip:
                {
                    layerShop.transform.FindChild("data/item/title/mess/bar/text").GetComponent<UILabel>().text = (data.iapData[11, 0] + data.iapName[11]);
                } break;
             case shopId.buyLevel:
                {
                    // index is the entry after savaCurLevel in data.m_levelData, or 0 if
                    // savaCurLevel is not found; it selects the chapter label from data.sdata.
                    int index = 0;
                    for (int i = 0; i < data.m_levelData.Length; i++)
                    {
                        if (data.m_levelData[i] == savaCurLevel)
                        {
                            index = i + 1;
                            break;
                        }
                    }
                    layerShop.transform.FindChild("data/item0/title/mess/bar/text").GetComponent<UILabel>().text = "打开第 " +data.sdata[index]+" 章节的所有关卡";
                    // The buttons in item0 and item1 carry rows 9 and 10 in messageName, which
                    // event_toBuy reads back.
                    layerShop.transform.FindChild("data/item0/btn_buy/price/bar/text").GetComponent<UILabel>().text ="¥"+ data.iapData[9, 0]+".00元";
                    layerShop.transform.FindChild("data/item0/btn_buy").GetComponent<tk2dButton>().ButtonPressedEvent += event_toBuy;
                    layerShop.transform.FindChild("data/item0/btn_buy").GetComponent<tk2dButton>().messageName = 9 + "";

                    layerShop.transform.FindChild("data/item1/btn_buy/price/bar/text").GetComponent<UILabel>().text ="¥"+ data.iapData[10, 0]+".00元";
                    layerShop.transform.FindChild("data/item1/btn_buy").GetComponent<tk2dButton>().ButtonPressedEvent += event_toBuy;
                    layerShop.transform.FindChild("data/item1/btn_buy").GetComponent<tk2dButton>().messageName = 10 + "";
                }break;
            case shopId.reward:
                {
                    layerShop.transform.FindChild("data/item/reward1/data").GetComponent<tk2dTextMesh>().text = "x"+data.iapData[8, 1];
                    layerShop.transform.FindChild("data/item/reward2/data").GetComponent<tk2dTextMesh>().text = "x" + data.iapData[8, 2];
                    // The price is column 0 of row 8 divided by ten, so 60 shows as 6.
                    layerShop.transform.FindChild("data/item/btn_buy/price").GetComponent<tk2dTextMesh>().text = (data.iapData[8, 0] / 10.00f) + "";
                    // Once the reward is bought the button stays hidden; otherwise it is wired to
                    // buy row 8.
                    if (Utils.m_instance.m_save_buyNewUserReward)
                    {
                        layerShop.transform.FindChild("data/item/btn_buy").gameObject.SetActive(false);
                        layerShop.transform.FindChild("data/item/buytip").gameObject.SetActive(true);
                    }
                    else
                    {
                        layerShop.transform.FindChild("data/item/btn_buy").GetComponent<tk2dButton>().ButtonPressedEvent += event_toBuy;
                        layerShop.transform.FindChild("data/item/btn_buy").GetComponent<tk2dButton>().messageName = 8 + "";
                        // For this channel id the buy icon and the price are hidden and the button
                        // background switches to sprite 17.
                        if (Utils.m_instance.m_channelid == channelID.muzhiwan)
                        {
                            layerShop.transform.FindChild("data/item/btn_buy/buyicon").gameObject.SetActive(false);
                            layerShop.transform.FindChild("data/item/btn_buy/back").GetComponent<tk2dSprite>().SetSprite(17);
                        }
                    }
                    if (Utils.m_instance.m_channelid == channelID.muzhiwan)
                    {
                        layerShop.transform.FindChild("data/item/btn_buy/price").gameObject.SetActive(false);
                    }
                } break;
            case shopId.shop:
                {
                    // Lays out rows 0 to 7 as a grid two items wide, centered on the overlay.
                    int w = 2; int h = 4; int count = 8; float width = 6.8f; float height = 2.4f; float offset = 0.7f;
                    int flag = 0;
                    for (int i = 0; i < count; i++)
                    {
                        GameObject go = Instantiate(Utils.m_instance.load("layer/item"));
                        // Columns sit at -3.4 and 3.4 from the overlay's x. Rows step down by
                        // height*2/3 = 1.6 and are centered over four rows, so rows 0 to 3 sit at
                        // 2.4, 0.8, -0.8 and -2.4.
                        float x = layerShop.transform.position.x + (i % w) * width - ((w - 1) * width / 2);
                        go.transform.position = new Vector3(x, layerShop.transform.position.y - (i / w) * height / 3 * 2 + ((h - 1) * (height / 3 * 2)) / 2, layerShop.transform.position.z - 3);
                        go.transform.parent = layerShop.transform.FindChild("data");
                        go.name = "item" + i;

                        go.transform.FindChild("btn_buy/price/bar/text").GetComponent<UILabel>().text = "¥"+data.iapData[i, 0]+".00元";
                        go.transform.FindChild("title/mess/bar/text").GetComponent<UILabel>().text = data.iapName[i];
                        go.transform.FindChild("btn_buy").GetComponent<tk2dButton>().messageName = i + "";
                        go.transform.FindChild("btn_buy").GetComponent<tk2dButton>().ButtonPressedEvent += event_toBuy;

                        // Both reward slots start hidden and are filled in order, so a pack with
                        // only torches shows them in slot 1.
                        go.transform.FindChild("reward1").gameObject.SetActive(false);
                        go.transform.FindChild("reward2").gameObject.SetActive(false);

                        flag = 1;
                        // j values 1 and 2 are the hp and torch columns; each nonzero one goes to
                        // the next free slot with sprite 0 for hp and sprite 1 for torches. For j
                        // 3, reward3 is only hidden when column 3 is zero.
                        for(int j=1;j<=3;j++)
                        {
                            if (j == 3)
                            {
                                if (data.iapData[i, 3] == 0)
                                {
                                    go.transform.FindChild("reward3").gameObject.SetActive(false);
                                }
                            }
                            else if (data.iapData[i, j] != 0)
                            {
                                go.transform.FindChild("reward"+flag).gameObject.SetActive(true);
                                go.transform.FindChild("reward"+flag+"/data").GetComponent<tk2dTextMesh>().text = "x"+ data.iapData[i, j];
                                go.transform.FindChild("reward" + flag + "/icon").GetComponent<tk2dSprite>().SetSprite(j==1?0:1);
                                flag++;
                            }
                        }
                    }
                }
                break;
        }
    }

    void showList()
    {
    }

    void initGameCommonBtn(Transform parent)
    {
        // Passing true includes inactive children, so buttons hidden at load still get the
        // handler.
        tk2dButton[] tk2dbuttons = parent.GetComponentsInChildren<tk2dButton>(true);
        for (int i = 0; i < tk2dbuttons.Length; i++)
        {
            tk2dbuttons[i].ButtonPressedEvent += event_btnUi;
        }
    }

    /// <summary>
    /// Shared handler for every overlay button, chosen by the button's GameObject name. Buy buttons
    /// match no case here, so for them only the key sound plays.
    /// </summary>
    void event_btnUi(tk2dButton source)
    {
        audionlogic.m_instance.PlaySoundKeyPress();
        switch (source.name)
        {
            case "btn_shop_exit":
                {
                    if (level.m_instance)
                    {
                        level.m_instance.m_showLayer = false;
                    }
                    if (game.m_instance)
                    {
                        // Declining to continue moves to the next level, raises the saved maximum
                        // when that level reaches it, and reloads the level scene.
                        if (toContinueGame)
                        {
                            toContinueGame = false;
                            Utils.m_instance.m_cruPlayLevel++;
                            Utils.m_instance.m_lastPlayLevel++;

                            if (Utils.m_instance.m_cruPlayLevel >= Utils.m_instance.m_saveMaxLevel)
                            {
                                Utils.m_instance.m_saveMaxLevel = Utils.m_instance.m_cruPlayLevel;
                            }

                            Utils.m_instance.LoadLevelAsync("level");
                        }
                        else
                        {
                            if (toBuyLevel)
                            {
                                toBuyLevel = false;
                                Destroy(layerShop);
                                game.m_instance.gameWinContinue();
                                return;
                            }
                            else
                            {
                                game.m_instance.m_pause = false;
                                // A shop opened from another shop returns to that one and keeps
                                // the game paused.
                                if (m_lastshopId != shopId.none)
                                {
                                    Destroy(layerShop);
                                    game.m_instance.m_pause = true;
                                    loadShop(m_lastshopId);
                                    m_lastshopId = shopId.none;
                                    return;
                                }
                            }
                        }
                    }

                    // Reached by every path that did not return above.
                    Destroy(layerShop);
                } break; 
            case "btn_shop_buyTip":
                {
                    toBuy(11);
                }break;
            case "btn_shop_buyLit":
                {
                    // The confirm overlay closes first. If there are too few torch items, a tip is
                    // shown, this shop is remembered in m_lastshopId and the general shop opens,
                    // so a later torch purchase reopens this shop.
                    Destroy(layerShop);
                    if (m_crushopid == shopId.buyLitAllTorchs)
                    {
                        if (Utils.m_instance.m_save_torchPropData < game.m_instance.m_hjCount)
                        {
                            showTextTip("道具不足");
                            m_lastshopId = m_crushopid;
                            loadShop(shopId.shop);
                            return;
                        }
                        // Spends one torch item per counted torch, then lights every hj-tagged
                        // object whose hjlogic is not yet lit.
                        updateData("torch", -game.m_instance.m_hjCount);
                        GameObject[] hjs = GameObject.FindGameObjectsWithTag("hj");
                        foreach (GameObject obj in hjs)
                        {
                            if (obj.GetComponent<hjlogic>())
                            {
                                if (!obj.GetComponent<hjlogic>().islit)
                                {
                                    obj.GetComponent<hjlogic>().lit();
                                }
                            }
                        }
                    }
                    else
                    {
                        if (Utils.m_instance.m_save_torchPropData < 1)
                        {
                            showTextTip("道具不足");
                            m_lastshopId = m_crushopid;
                            loadShop(shopId.shop);
                            return;
                        }
                        updateData("torch", -1);

                        m_singleTorch.GetComponent<hjlogic>().lit();
                    }
                    // This line is not reached when the shortage detour returned above, so the
                    // game stays paused in that case.
                    game.m_instance.m_pause = false;
                }break;
        }
    }

    void event_toBuy(tk2dButton source)
    {
        // messageName holds the iapData row index set in loadShop; int.Parse throws if it is not
        // numeric.
        int cursmsid = int.Parse(source.messageName);
        toBuy(cursmsid);
    }
}
