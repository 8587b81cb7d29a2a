/*
 * A left/right cycling selector that shows contentCandidate[currentSelectedIdx] in a label.
 * selectNum caps how many candidates are reachable, and a value of 1 disables both arrows.
 */
using UnityEngine;

public class SelectButtons_final : MonoBehaviour 
{
	public int currentSelectedIdx;
	public string[] contentCandidate;
    public UILabel contentLabel;
    protected int selectNum;

    public virtual void Start()
	{
        selectNum = contentCandidate.Length;
		this.SetContent ();
	}
	
	protected void SetContent()
	{
        contentLabel.text = contentCandidate[currentSelectedIdx];
	}

    public virtual void LeftButtonClick()
	{
        if (selectNum == 1)
            return;

		// Adding selectNum keeps the result non-negative: from 0 with 3 choices, (0+3-1)%3 = 2
		// wraps to the last entry.
		currentSelectedIdx =  (currentSelectedIdx + selectNum - 1)%selectNum;
		this.SetContent ();
	}
	
	public virtual void RightButtonClick()
	{
        if (selectNum == 1)
            return;
        
		currentSelectedIdx =  (currentSelectedIdx + 1)%selectNum;
		this.SetContent ();
	}
}
