/*
 * Widgets of the quest window: a close button, tab pairs and quest rows.
 */
using UnityEngine;

public class QuestView_final : WindowView
{
	public GameObject closeBt;
	public GameObject[] smallTabs;
	public GameObject[] bigTabs;
	public QuestItem_final[] questItem;
}
