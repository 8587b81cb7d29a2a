/*
 * Limits the arena choice by the rules selector. Rules index 2 locks the arena to the fourth
 * entry; any other rule cycles the first three.
 */
using UnityEngine;

public class SelectArenaButton_final : SelectButtons_final
{
    public SelectRulesButton_final rulesBt;
    public void OnSelectRulesBtChange()
    {
        if(rulesBt.currentSelectedIdx == 2)
        {
            selectNum = 1;
            currentSelectedIdx = 3;
        }
        else
        {
            selectNum = 3;
            // Leaving rule 2 wraps index 3 to 0.
            currentSelectedIdx = currentSelectedIdx % selectNum;
        }

        this.SetContent();
    }

    public override void Start()
    {
        OnSelectRulesBtChange();
    }
}
