/*
 * A rules selector. After each arrow click moves its index, it makes the linked arena selector
 * recompute its allowed choices.
 */
using UnityEngine;

public class SelectRulesButton_final : SelectButtons_final
{
    public SelectArenaButton_final arenaBts;

    public override void LeftButtonClick()
    {
        base.LeftButtonClick();
        
        this.arenaBts.OnSelectRulesBtChange();
    }

    public override void RightButtonClick()
    {
        base.RightButtonClick();
        
        this.arenaBts.OnSelectRulesBtChange();
    }
}
