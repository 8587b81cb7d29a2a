/*
 * The chapter screen's back button and the chapter tiles that Show initializes.
 */
using UnityEngine;

public class StoryModeChapterView : WindowView
{
    public GameObject backBt;
    public ChatperItem_final[] chapters;
}
