/*
 * Sets up one chapter tile: an unlocked chapter shows its star progress and a locked one a mask. A
 * click stores the chapter index statically before opening the level window.
 */
using UnityEngine;

public class ChatperItem_final : MonoBehaviour
{
	public int chapterIdx;
	public UILabel starNum;
	public UILabel starPercent;
	public UILabel completeItem;
	public GameObject go;
	public UISprite maskSprite;
	public UILabel chapterTxt;
	public UILabel titleTxt;
	
	public void Init()
	{
		PlayerData data = GameDataManager.Instance.playerData;
		
		if(data.currentChapter >= chapterIdx)
		{
			EnableBt();
			SetStar(data.chapterStar[chapterIdx]);
			if(data.currentChapter == chapterIdx && chapterIdx > 2)
			{
				MoveToCenter();
			}
		}else
		{
			DisableBt();
		}
		
		chapterTxt.text = "CHAPTER " + (chapterIdx + 1).ToString();
		titleTxt.text = CSVData.instance.chapterData[chapterIdx].title;
	}
	
	public void MoveToCenter()
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);

		if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
		{
			UIScrollView scrollView = panel.GetComponent<UIScrollView>();
	
			// Negating the item's position in panel space gives the panel offset that brings the
			// item to the panel's origin. Axes the scroll view cannot move keep their current
			// value.
			Vector3 pos = -panel.cachedTransform.InverseTransformPoint(transform.position);
									
			if (scrollView.canMoveHorizontally == false)
				pos.x = panel.cachedTransform.localPosition.x;
			
			if (scrollView.canMoveVertically == false)
				pos.y = panel.cachedTransform.localPosition.y;
				
			SpringPanel.Begin(panel.cachedGameObject, pos, 6f);
		}
	}
	
	private void SetStar(int stars)
	{
		// 15 stars counts as complete. Otherwise the percent uses integer division, so 7 stars
		// gives 700 / 15 = 46%.
		if(stars == 15)
		{
			completeItem.enabled = true;
			starNum.transform.parent.gameObject.SetActiveRecursively(false);
			return;
		}
		starNum.text = stars.ToString();
		starPercent.text = (stars * 100 / 15).ToString() + "%";
	}
	
	public void EnableBt()
	{
		maskSprite.enabled = false;
	}
	
	public void DisableBt()
	{
		maskSprite.enabled = true;
		transform.FindChild("Bottom").gameObject.SetActiveRecursively(false);
	}
	
	public void OnClick()
	{
		// A static field that the level window reads, so it is set before the window changes.
		StoryModeLevelWin_final.chapterIdx = chapterIdx;
		UIManager.Instance.ChangeToNextWin(WindowName.StoryModeLevelWin);
	}
}
