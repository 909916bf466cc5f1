/*
 * Runs the star-level upgrade screen: the player picks an item from the bag panel, and the screen
 * shows its current and next star level, the stat bonus at each, and fusion progress toward the
 * next star. Fusion spends the consume item to raise the record's fusion count, and once that
 * count reaches the computed requirement only the level-up button is enabled. Both actions go to
 * the server as messages, and the two response handlers registered in Start refresh the display.
 * The fields from m_CurAllConsume onward hold the current selection; ClearCurData resets them and
 * ShowClickItem fills them before ShowLevelUpInfo, the fusion dialog or the send handlers read
 * them.
 */
using System;
using UnityEngine;
using System.Collections;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.StarLevel;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;

using LoveDance.Client.Data;
using LoveDance.Client.Data.Common;
using LoveDance.Client.Data.StarLevel;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.StarLevel;
/// <summary>
/// Description-星级培养界面控制类。
/// </summary>
public class StarLevelCtrl : UIMenuWnd 
{
    [SerializeField]
    StarLevelBagCtrl m_BagCtrl = null;
    [SerializeField]
    UITexture m_LeftItemIcon = null;
    [SerializeField]
    UITexture m_RightItemIcon = null;
    [SerializeField]
    UILabel m_LeftName = null;
    [SerializeField]
    UILabel m_RightName = null;
    [SerializeField]
    UILabel m_LeftAdd = null;
    [SerializeField]
    UILabel m_RightAdd = null;
    [SerializeField]
    UILabel m_Progresslbl = null;
    [SerializeField]
    UILabel m_OwnItemNumber = null;
    [SerializeField]
    UILabel m_MaxTips = null;
    [SerializeField]
    GameObject m_JiaoHao = null;
    [SerializeField]
    GameObject m_LeftDes = null;
    [SerializeField]
    GameObject m_RightDes = null;
    [SerializeField]
    GameObject m_ProgressObj = null;
    [SerializeField]
    GameObject[] m_LeftStarGroup = null;
   [SerializeField]
    GameObject[] m_LeftActiveStarGroup = null;
   [SerializeField]
   GameObject[] m_RightStarGroup = null;
   [SerializeField]
   GameObject[] m_RightActiveStarGroup = null;
    [SerializeField]
    UIImageButton m_StarLevelUpBtn = null;
    [SerializeField]
    UIImageButton m_FusionBtn = null;
    [SerializeField]
    ItemBagMutipleUse m_MutipleUse = null;
    [SerializeField]
    Glob_HelpCtrl m_HelpCtrl = null;
    [SerializeField]
    ParticleSystem m_ScuessEffext = null;
    [SerializeField]
    GameObject m_EffectBlocking = null;

    /// <summary>
    /// Materials needed for the next star after the body-part factor, rounded up; compared with the
    /// record's fusion count to decide which button is enabled.
    /// </summary>
    private uint m_CurAllConsume = 0;
    /// <summary>
    /// Wrapper for the consume item's info, created once and reused; it is passed to the multi-use
    /// dialog and supplies the item name for labels.
    /// </summary>
    private CItemBase m_ConsumeItemBase = null;
    /// <summary>
    /// Item type of the selection, sent as the item id in both requests; it is 0 after
    /// ClearCurData.
    /// </summary>
    uint m_CurSelectID = 0;
    /// <summary>
    /// Star-level record of the selection; null is treated as star 0 with no fusion progress.
    /// </summary>
    ItemStarLevelInfo m_CurLevelInfo = null;
    /// <summary>
    /// Consume table chosen by the selection's effect level; it supplies the maximum star level and
    /// the per-star amounts.
    /// </summary>
    StarLevelUpBasicConsume m_CurBasicConsume = null;
    /// <summary>
    /// Key of the loaded icon, kept so ReleaseTexture can release it through ExtraLoader.
    /// </summary>
    string m_CurIconName = null;

    /// <summary>
    /// 层级
    /// </summary>
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_starlevel;
        }
    }
    protected override void OnEnable()
    {
        base.OnEnable();
    }
    protected override void OnDisable()
    {
        base.OnDisable();
    }
    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }
    void Start()
    {
        RegisterMsg();
    }
    /// <summary>
    /// Handlers are added in Start, so this window receives the responses to both fusion and
    /// level-up requests.
    /// </summary>
    void RegisterMsg()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestFusionRes, OnRequestFusionRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestStarLevelUpRes, OnRequestStarLevelUpRes);
    }
    void OnRequestStarLevelUpRes(GameMsgBase Msg)
    {
        GameMsg_S2C_RequestStarLevelUpRes msg = Msg as GameMsg_S2C_RequestStarLevelUpRes;
        if (msg != null)
        {
            // Error type 0 means success; any other value picks a tip by appending the number to
            // the key, for example StarLevel_LevelUPError_2.
            if(msg.m_ErrorType == 0)
            {
                CItemInfo item = ItemDataMgr.GetByID(msg.m_ItemId);
                if(item != null)
                {
                    // Redraws names, stars, bonus and buttons from the stored level record and
                    // consume table.
                    ShowLevelUpInfo(item);
                    if(m_ScuessEffext != null)
                    {
                        m_ScuessEffext.gameObject.SetActive(true);
                        m_ScuessEffext.Play();
                        // The blocking object stays active while the effect plays and is turned
                        // off by ShowOKTips.
                        UIUtils.SetActive(m_EffectBlocking, true);
                    }
                    // The tip reports the move from m_CurStar-1 to m_CurStar, for example from 2
                    // to 3 stars.
                    string content = SystemTips.GetTipsContent("StarLevel_LevelUPSuccess", item.m_strName, msg.m_CurStar-1,item.m_strName,msg.m_CurStar);
                    // The tip waits for the effect's start lifetime, or appears at once when there
                    // is no effect.
                    StartCoroutine(ShowOKTips(m_ScuessEffext != null ? m_ScuessEffext.startLifetime : 0, content));
                }
            }
            else
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("StarLevel_LevelUPError_" + msg.m_ErrorType.ToString()));
            }
        }
    }
    IEnumerator ShowOKTips(float time,string tips)
    {
        yield return new WaitForSeconds(time);
        UIUtils.SetActive(m_EffectBlocking, false);
        TipsBoxControl.ShowOKTipsBox(tips);
    }
    void OnRequestFusionRes(GameMsgBase Msg)
    {
        GameMsg_S2C_RequestFusionRes msg = Msg as GameMsg_S2C_RequestFusionRes;
        if (msg != null)
        {
            // The quantity dialog is closed before the result is shown, whether or not fusion
            // succeeded.
            if (m_MutipleUse != null)
            {
                m_MutipleUse.OnCancelClick();
            }
            if(msg.m_ErrorType == 0)
            {
                // The record is fetched again so that ShowBtnState and the dialogs read the fusion
                // count after the server's update.
                m_CurLevelInfo = StarLevelData.GetStarLevelInfoByID(m_CurSelectID);
                // Progress shows the cost returned by the server over the requirement already
                // stored for this selection.
                UIUtils.LabelShow(m_Progresslbl , SystemTips.GetTipsContent("StarLevel_Progress" , msg.m_CurCost , m_CurAllConsume));
                RefreshAllItemNumber();
                ShowBtnState();
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("StarLevel_FusionSuccess"));
            }
            else
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("StarLevel_FusionError_" + msg.m_ErrorType.ToString()));
            }
        }
    }
    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="wndData"></param>
    public override void OnShowWnd(WndData wndData)
    {
        // Resets the screen to its empty, nothing-selected state each time it is shown.
        InitMainUI();
        base.OnShowWnd(wndData);
    }
    public override void OnRefreshWnd()
    {
        base.OnRefreshWnd();
    }
    /// <summary>
    ///  初始化主界面
    /// </summary>
    void InitMainUI()
    {
        UIUtils.SetActive<StarLevelBagCtrl>(m_BagCtrl, false);
        UIUtils.SetActive<ItemBagMutipleUse>(m_MutipleUse , false);
        UIUtils.SetActive(m_JiaoHao , true);
        UIUtils.SetActive(m_ProgressObj , false);
        UIUtils.SetActive(m_LeftDes , false);
        UIUtils.SetActive(m_RightDes , false);
        UIUtils.SetActive<UILabel>(m_MaxTips ,false);
        UIUtils.SetActive<UITexture>(m_LeftItemIcon , false);
        UIUtils.SetActive<UITexture>(m_RightItemIcon , false);
        UIUtils.SetActive(m_EffectBlocking , false);
        RefreshbtnState(false, false);
        SetHelpPanel();
        // The consume item's info is looked up again on every show and written into the reused
        // wrapper.
        CItemInfo info = ItemDataMgr.GetByID(StarLevelMgr.ConsumeItemId);
        if (m_ConsumeItemBase == null)
        {
            m_ConsumeItemBase = new CItemBase();
        }
        m_ConsumeItemBase.ItemInfo = info;
        RefreshAllItemNumber();
        if(m_ScuessEffext != null)
        {
            m_ScuessEffext.gameObject.SetActive(false);
            m_ScuessEffext.Stop();
        }
    }
    /// <summary>
    /// 刷新物品显示
    /// </summary>
    void RefreshitemShow ()
    {
        // Switches from the empty layout to the selected-item layout: m_JiaoHao and the max tip
        // are hidden, and progress and both descriptions are shown.
        UIUtils.SetActive<UILabel>(m_MaxTips ,false);
        UIUtils.SetActive(m_JiaoHao , false);
        UIUtils.SetActive(m_ProgressObj , true);
        UIUtils.SetActive(m_LeftDes , true);
        UIUtils.SetActive(m_RightDes , true);
    }
    /// <summary>
    /// 点击显示信息
    /// </summary>
    /// <param name="bagItem"></param>
    public void ShowClickItem(StarLevelBagItem bagItem)
    {
        if(bagItem == null)
        {
            return;
        }
        if (bagItem.CurItemBase != null)
        {
            // Selection state and the previous icon are cleared before the new item is loaded, so
            // no value from the last item carries over.
            ClearCurData();
            ReleaseTexture();
            RefreshitemShow();
            m_CurSelectID = bagItem.CurItemBase.ItemType;
            CItemInfo info = ItemDataMgr.GetByID(m_CurSelectID);
            if (info != null)
            {
                // The icon arrives later through LoadIconFinish, while the text and stars below
                // are drawn right away.
                IconLoader.LoadTextureAsync(info.m_strIcon, new Callback<string>(LoadIconFinish));
                m_CurLevelInfo = StarLevelData.GetStarLevelInfoByID(m_CurSelectID);
                
                // The consume table is picked by the item's effect level, not by its star level.
                m_CurBasicConsume = StarLevelMgr.GetBasucConsumeByLevel((uint)info.m_EffectLevel);
                ShowLevelUpInfo(info);
            }
            
        }
    }
    void ShowLevelUpInfo(CItemInfo itemInfo)
    {
       
        if (m_CurLevelInfo != null)
        {
            if (m_CurBasicConsume != null)
            {
                UIUtils.LabelShow(m_LeftName, itemInfo.m_strName + SystemTips.GetTipsContent("StarLevel_Level", m_CurLevelInfo.m_StarLevel));
                // The next level is one above the current one but capped at the maximum, so star 5
                // of 5 shows 5 on both sides; the requirement is that level's table amount times
                // the body-part factor, rounded up, so for example 10 × 1.25 = 12.5 becomes 13.
                byte nextLevel = (byte)(m_CurLevelInfo.m_StarLevel + 1 > m_CurBasicConsume.MaxStarLevel ? m_CurBasicConsume.MaxStarLevel : m_CurLevelInfo.m_StarLevel + 1);
                UIUtils.LabelShow(m_RightName, itemInfo.m_strName + SystemTips.GetTipsContent("StarLevel_Level", nextLevel));
                //1. 根据星级获得消耗的材料数量.  2. 根据部位获得相应部位的系数.  3. 需求的数量*部位系数 = 最终用来升级的数量.
                m_CurAllConsume = (uint)Math.Ceiling(GetAllConsume(m_CurBasicConsume, nextLevel) * StarLevelMgr.GetBoadyModulusByType(itemInfo.GetClothPos()));
                UIUtils.LabelShow(m_Progresslbl , SystemTips.GetTipsContent("StarLevel_Progress" , m_CurLevelInfo.m_FusionCount , m_CurAllConsume));
                ShowStarNumber(m_CurBasicConsume.MaxStarLevel, m_CurLevelInfo.m_StarLevel);
                // At the maximum star the progress bar is replaced by the max-level tip and both
                // buttons are disabled.
                if (m_CurLevelInfo.m_StarLevel >= m_CurBasicConsume.MaxStarLevel)
                {
                    UIUtils.SetActive<UILabel>(m_MaxTips , true);
                    UIUtils.SetActive(m_ProgressObj , false);
                    UIUtils.LabelShow(m_MaxTips, SystemTips.GetTipsContent("StarLevel_MaxLevel"));
                    RefreshbtnState(false , false);
                }
                else if (m_CurLevelInfo.m_FusionCount < m_CurAllConsume)
                {
                    // While the fusion count is still below the requirement only fusion is
                    // allowed; once it reaches the requirement only level-up is allowed.
                    RefreshbtnState(false , true);
                }
                else
                {
                    RefreshbtnState(true, false);
                }
            }
            // Bonus labels are set even when no consume table exists for the item.
            SetAllAdd(itemInfo, m_CurLevelInfo.m_StarLevel);
        }
        else
        {
            // Without a record the item is shown as moving from star 0 to star 1, with zero
            // progress and only fusion enabled.
            UIUtils.LabelShow(m_LeftName, itemInfo.m_strName + SystemTips.GetTipsContent("StarLevel_Level", 0));
            UIUtils.LabelShow(m_RightName, itemInfo.m_strName + SystemTips.GetTipsContent("StarLevel_Level", 1));
            //1. 根据星级获得消耗的材料数量.  2. 根据部位获得相应部位的系数.  3. 需求的数量*部位系数 = 最终用来升级的数量.
            m_CurAllConsume = (uint)Math.Ceiling(GetAllConsume(m_CurBasicConsume, 1) * StarLevelMgr.GetBoadyModulusByType(itemInfo.GetClothPos()));
            UIUtils.LabelShow(m_Progresslbl, SystemTips.GetTipsContent("StarLevel_Progress", 0, m_CurAllConsume));
            // A missing consume table shows no star outlines.
            ShowStarNumber(m_CurBasicConsume != null ? m_CurBasicConsume.MaxStarLevel : (byte)0, 0);
            RefreshbtnState(false , true);
            SetAllAdd(itemInfo, 0);
        }
    }
    /// <summary>
    /// Returns the table amount for star levels 1 to 5; any other level, or a null table, gives 0.
    /// </summary>
    uint GetAllConsume(StarLevelUpBasicConsume curBasicConsume , byte starLevel)
    {
        uint AllConsume = 0;
        if (curBasicConsume != null)
        {
            switch (starLevel)
            {
                case 1:
                    {
                        AllConsume = curBasicConsume.ComsumeStarOne;
                    }
                    break;
                case 2:
                    {
                        AllConsume = curBasicConsume.ComsumeStarTwe;
                    }
                    break;
                case 3:
                    {
                        AllConsume = curBasicConsume.ComsumeStarThree;
                    }
                    break;
                case 4:
                    {
                        AllConsume = curBasicConsume.ComsumeStarFour;
                    }
                    break;
                case 5:
                    {
                        AllConsume = curBasicConsume.ComsumeStarFive;
                    }
                    break;
                default:
                    break;
            }
        }
        return AllConsume;
    }
    /// <summary>
    /// 设置总属性加成
    /// </summary>
    /// <param name="itemInfo"></param>
    /// <param name="starLevel"></param>
    void SetAllAdd(CItemInfo itemInfo , byte starLevel)
    {
        UIUtils.LabelShow(m_LeftAdd, SystemTips.GetTipsContent("StarLevel_ClotchAdd" , AddValueString(itemInfo , starLevel)));
        // The right label shows the bonus one star higher; AddValueString caps that level at the
        // maximum, so at full stars both labels match.
        UIUtils.LabelShow(m_RightAdd, SystemTips.GetTipsContent("StarLevel_ClotchAdd", AddValueString(itemInfo, (byte)(starLevel+1))));
    }
    /// <summary>
    ///  某总星级条属性字符串显示
    /// </summary>
    /// <param name="itemInfo"></param>
    /// <param name="starLevel"></param>
    string AddValueString(CItemInfo itemInfo , byte starLevel)
    {
        string addString = null;
        // A null item gives a null string, and star 0 gives "0" without looking up any table.
        if(itemInfo == null)
        {
            return null;
        }
        else if (starLevel == 0)
        {
            addString = "0";
        }
        else
        {
            if(m_CurBasicConsume != null)
            {
                // Levels above the table maximum are capped before the lookup; without a table the
                // level is used as given.
                starLevel = starLevel > m_CurBasicConsume.MaxStarLevel ? m_CurBasicConsume.MaxStarLevel : starLevel;
            }
            //1.根据兽角的升级限制等级获得升级需要消耗的材料类型.(相应的加成表)    2.根据升级后的等级获得加成的字段.   3.如果是百分比需要特殊处理.  4.乘系数
            StarLevelUpBasicAdd addInfo = StarLevelMgr.GetBasicAddByLevel((uint)itemInfo.m_EffectLevel);
            BasicAddInfo info = GetAddInfoByStarLevel(addInfo, starLevel);
            if (info != null)
            {
                // Percent bonuses append % to the scaled value without rounding, while plain
                // values are rounded up, so a scaled 10.5 shows as 11.
                if (IsNeedPercent(info.m_AddType))
                {
                    addString = info.m_AddValue * StarLevelMgr.GetBoadyAddByType(itemInfo.GetClothPos()) + "%";
                }
                else
                {
                    addString = ((uint)Math.Ceiling(info.m_AddValue * StarLevelMgr.GetBoadyAddByType(itemInfo.GetClothPos()))).ToString();
                }
            }
        }
        return addString;
    }
    /// <summary>
    /// 根据星级计算出具体的加成信息
    /// </summary>
    /// <param name="cueBasicAdd"></param>
    /// <param name="starLevel"></param>
    /// <returns></returns>
    BasicAddInfo GetAddInfoByStarLevel(StarLevelUpBasicAdd cueBasicAdd, byte starLevel)
    {
        BasicAddInfo addInfo = null;
        // Levels 1 to 5 map to their own entry, and any other level falls back to the fifth.
        switch (starLevel)
        {
            case 1:
                addInfo = cueBasicAdd.AddpointsOne;
                break;
            case 2:
                addInfo = cueBasicAdd.AddpointsTwo;
                break;
            case 3:
                addInfo =  cueBasicAdd.AddpointsThree;
                break;
            case 4:
                addInfo = cueBasicAdd.AddpointsFour;
                break;
            case 5:
                addInfo =  cueBasicAdd.AddpointsFive;
                break;
            default:
                addInfo = cueBasicAdd.AddpointsFive;
                break;
        }
        return addInfo;
    }
    bool IsNeedPercent(byte type)
    {
        bool bIs = false;
        // Only add type 2 is shown as a percent; type 1 and every other type are shown as plain
        // numbers.
        switch (type)
        {
            case  1:
                bIs = false;
                break;
            case  2:
                bIs = true;
                break;
            default:
                break;
        }
        return bIs;
    }
    void LoadIconFinish(string strKey)
    {
        Texture tex = IconLoader.GetTexture(strKey);
        // The key is kept even when no texture is found, so ReleaseTexture still releases it.
        m_CurIconName = strKey;
        if (tex != null)
        {
            if (m_LeftItemIcon != null)
            {
                UIUtils.SetActive<UITexture>(m_LeftItemIcon, true);

                m_LeftItemIcon.mainTexture = tex;
                // Both icons show the same texture, each scaled by CommonFunc.GetTextureScale.
                m_LeftItemIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(tex);
            }
            if (m_RightItemIcon != null)
            {
                UIUtils.SetActive<UITexture>(m_RightItemIcon, true);
                m_RightItemIcon.mainTexture = tex;
                m_RightItemIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(tex);
            }
        }
    }
    /// <summary>
    /// 释放贴图
    /// </summary>
    void ReleaseTexture()
    {
        if (m_LeftItemIcon != null)
        {
            m_LeftItemIcon.mainTexture = null;
        }
        if (m_RightItemIcon != null)
        {
            m_RightItemIcon.mainTexture = null;
        }
        if (m_CurIconName != null)
        {
            // Releases the texture held under the stored key and clears the key, so a later call
            // skips this step.
            ExtraLoader.ReleaseExtraTexture(m_CurIconName);
            m_CurIconName = null;
        }
    }
    /// <summary>
    /// 显示星星数量
    /// </summary>
    /// <param name="maxLevel"></param>
    /// <param name="starLevel"></param>
    void ShowStarNumber(byte maxLevel, byte starLevel)
    {
        // All four star rows are hidden first; then outlines are lit up to maxLevel, and active
        // stars are lit up to the current level on the left and the next level on the right, each
        // bounded by its row length.
        if(m_LeftStarGroup != null)
        {
            for(int i = 0;i < m_LeftStarGroup.Length;i++)
            {
                UIUtils.SetActive(m_LeftStarGroup[i],false);
            }
        }
        if(m_LeftActiveStarGroup != null)
        {
            for (int i = 0; i < m_LeftActiveStarGroup.Length; i++)
            {
                UIUtils.SetActive(m_LeftActiveStarGroup[i], false);
            }
        }
        if(m_RightStarGroup != null)
        {
            for(int i = 0;i < m_RightStarGroup.Length;i++)
            {
                UIUtils.SetActive(m_RightStarGroup[i], false);
            }
        }
        if(m_RightActiveStarGroup != null)
        {
            for(int i = 0;i < m_RightActiveStarGroup.Length;i++)
            {
                UIUtils.SetActive(m_RightActiveStarGroup[i], false);
            }
        }
        for(int i = 0;i < maxLevel;i++)
        {
            if(i < m_LeftStarGroup.Length)
            {
                UIUtils.SetActive(m_LeftStarGroup[i], true);
            }
            if(i < m_RightStarGroup.Length)
            {
                UIUtils.SetActive(m_RightStarGroup[i], true);
            }
        }
        for(int i =0;i < starLevel;i++)
        {
            if(i < m_LeftActiveStarGroup.Length)
            {
                UIUtils.SetActive(m_LeftActiveStarGroup[i], true);
            }
        }
        // For example, max 5 and star 2 light 5 outlines on each side, 2 active stars on the left
        // and 3 on the right; at star 5 the right side stays at 5.
        byte curStarLevel = (byte)(starLevel + 1 > maxLevel ? maxLevel : starLevel + 1);
        for (int i = 0; i < curStarLevel; i++)
        {
            if (i < m_RightActiveStarGroup.Length)
            {
                UIUtils.SetActive(m_RightActiveStarGroup[i], true);
            }
        }
    }
    /// <summary>
    /// 显示操作按钮状态
    /// </summary>
    void ShowBtnState()
    {
        // With no record nothing changes, so the buttons keep their previous state.
        if(m_CurLevelInfo != null)
        {
            if (m_CurLevelInfo.m_FusionCount < m_CurAllConsume)
            {
                RefreshbtnState(false, true);
            }
            else
            {
                RefreshbtnState(true, false);
            }
        }
    }
    /// <summary>
    /// 刷新按钮状态
    /// </summary>
    /// <param name="levelUpBtn"></param>
    /// <param name="fusionBtn"></param>
    void RefreshbtnState(bool levelUpBtn, bool fusionBtn)
    {
        // Each button is set independently; every caller in this class enables at most one of
        // them.
        UIUtils.SetButtonEnable(m_StarLevelUpBtn,levelUpBtn);
        UIUtils.SetButtonEnable(m_FusionBtn, fusionBtn);
        
    }

    void RefreshAllItemNumber()
    {
        PlayerBase MainPlayer = CommonLogicData.MainPlayer;
        if (MainPlayer != null)
        {
            // Counts all stacks of the consume item the main player holds; the label is not
            // updated when there is no main player or no consume info.
            uint num = MainPlayer.RoleItem.GetAllItemTotalCount(StarLevelMgr.ConsumeItemId);
            if (m_ConsumeItemBase != null && m_ConsumeItemBase.ItemInfo != null)
            {
                UIUtils.LabelShow(m_OwnItemNumber, SystemTips.GetTipsContent("StarLevel_OwnItemNumber", m_ConsumeItemBase.ItemInfo.m_strName, num));
            }
        }
    }
    /// <summary>
    /// 清空当前数据
    /// </summary>
    void ClearCurData()
    {
        if(m_BagCtrl != null)
        {
            // Besides resetting the fields below, this also clears the bag panel's data and the
            // loaded icon.
            m_BagCtrl.ClearData();
        }
        ReleaseTexture();
        m_CurAllConsume = 0;
        m_CurSelectID = 0;
        m_CurLevelInfo = null;
        m_CurBasicConsume = null;

    }
    #region 按钮回调
    void OnClickOpenStarBag()
    {
        if(m_BagCtrl != null)
        {
            // The bag panel is activated before InitBagUI fills it.
            UIUtils.SetActive<StarLevelBagCtrl>(m_BagCtrl, true);
            m_BagCtrl.InitBagUI();
        }
    }
    
    void SetHelpPanel()
    {
        if (m_HelpCtrl != null)
        {
            string sHelp = SystemTips.GetTipsContent("StarLevel_RuleTips");
            m_HelpCtrl.SetHelp(null, sHelp);
            // Help text is set on each show, and the panel stays hidden until OnClickHelp.
            m_HelpCtrl.gameObject.SetActive(false);
        }
    }
    void OnClickHelp()
    {
        if (m_HelpCtrl != null)
        {
            m_HelpCtrl.gameObject.SetActive(true);
            m_HelpCtrl.Show();
        }
    }
    void OnClickStarLevelUp()
    {
        MsgSender.SendMsg<GameMsg_C2S_RequestStarLevelUp>
            (
                (GameMsg_C2S_RequestStarLevelUp msg) =>
                {
                    if (msg != null)
                    {
                        // Only the selected item type is sent; the reply is handled by
                        // OnRequestStarLevelUpRes.
                        msg.m_ItemId = m_CurSelectID;
                    }
                },
                GameMsgType.MSG_S2C_RequestStarLevelUpRes 
            );
    }
    void OnClickFusion()
    {
        PlayerBase MainPlayer = CommonLogicData.MainPlayer;
        if (MainPlayer != null)
        {
            uint num = MainPlayer.RoleItem.GetAllItemTotalCount(StarLevelMgr.ConsumeItemId);
            if (num > 0)
            {
                UIUtils.SetActive<ItemBagMutipleUse>(m_MutipleUse, true);
                uint maxWillUseNum = 0 ;
                if(m_CurLevelInfo != null)
                {
                    // The dialog's cap is what is still missing for the next star; for example,
                    // owning 30 with 13 needed and 5 already fused caps the input at 8.
                    maxWillUseNum = m_CurAllConsume - m_CurLevelInfo.m_FusionCount;
                }
                else
                {
                    maxWillUseNum = m_CurAllConsume;
                }
                string tips = SystemTips.GetTipsContent("StarLevel_MutipleUseTips", num, m_ConsumeItemBase.ItemInfo.m_strName, maxWillUseNum);
                string title = SystemTips.GetTipsContent("ItemBag_SureUsing");
                if (num > 0)
                {
                    num = num >= maxWillUseNum ? maxWillUseNum : num;
                    m_MutipleUse.gameObject.SetActive(true);
                    m_MutipleUse.InitData(title, (int)num, m_ConsumeItemBase, tips);
                }
            }
            else
            {
                // Owning none of the consume item shows fusion error tip 4 instead of the dialog.
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("StarLevel_FusionError_4"));
            }
            
        }
    }
    /// <summary>
    /// 确认点击回调
    /// </summary>
    void OnConfirmClick()
    {
        if (m_MutipleUse != null)
        {
            // The typed amount is read into ItemCount first, then checked against the same
            // remaining need that OnClickFusion uses.
            m_MutipleUse.ConfirmInput();
            uint maxWillUseNum = 0;
            if (m_CurLevelInfo != null)
            {
                maxWillUseNum = m_CurAllConsume - m_CurLevelInfo.m_FusionCount;
            }
            else
            {
                maxWillUseNum = m_CurAllConsume;
            }
            if (m_MutipleUse.ItemCount != 0)
            {
                // A zero amount sends nothing, and an amount above the remaining need shows error
                // tip 3 instead of sending a request.
                if (m_MutipleUse.ItemCount <= maxWillUseNum)
                {
                    MsgSender.SendMsg<GameMsg_C2S_RequestFusion>
                        (
                            (GameMsg_C2S_RequestFusion msg) =>
                            {
                                if (msg != null)
                                {
                                    msg.m_ItemId = m_CurSelectID;
                                    msg.m_CostCount = (uint)m_MutipleUse.ItemCount;
                                }
                            },
                            GameMsgType.MSG_S2C_RequestFusionRes 
                        );
                }
                else
                {
                    TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("StarLevel_FusionError_3"));
                }
            }
        }
    }
    #endregion
    /// <summary>
    /// 点击关闭
    /// </summary>
    void OnClickClose()
    {
        // Selection state and the icon texture are released before the window closes.
        ClearCurData();
        UIMgr.CloseUI(this);
    }
}
