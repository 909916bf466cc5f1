/// <summary>
/// Jumps to the UI named by TargetUIFlag with the jump data's sub-parameter, but shows an OK tips
/// box instead when the target is cloth decompose and that event isn't open.
/// </summary>
public class ItemTips_JumpImp : ItemTips_jump
{
	public ItemTips_JumpImp(ItemTips_jumpData data, LoveDance.Client.Common.UIFlag flag) : base(data, flag)
	{
	}

	public override string Jump()
	{
		if (TargetUIFlag == LoveDance.Client.Common.UIFlag.ui_clothdecompose && !LoveDance.Client.Logic.ClothDecompose.ClothDecomposeData.IsOpen)
		{
			LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("ClothCompose_EventNotOpen"), (LoveDance.Client.Logic.Tips.CallBKNoData)null);
		}
		else
		{
			OpenTarget(JumpData.m_subParam);
		}
		// Both branches return null.
		return null;
	}
}
