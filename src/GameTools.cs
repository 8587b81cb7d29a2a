/*
 * Static helpers for NGUI layout. MoveToCenter springs a clipped scroll panel so a given child
 * sits at the panel's centre. The other three methods size a UISprite from its atlas sprite's
 * pixel size while keeping its aspect ratio. All the sizing methods log the sprite name and return
 * unchanged when the atlas sprite is missing.
 */
using UnityEngine;

public class GameTools 
{
    public static void MoveToCenter(GameObject go)
    {
        // Does nothing unless an ancestor panel clips its content; unclipped panels don't scroll.
        UIPanel panel = NGUITools.FindInParents<UIPanel>(go);
        if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
        {
            // A UIScrollView is expected on the same object as the clipping panel.
            var scroll = panel.GetComponent<UIScrollView>();
            // Negating the child's position in panel space gives the panel offset that brings the
            // child to the origin, which is the centre of the clip area.
            Vector3 constraint = -panel.transform.InverseTransformPoint(go.transform.position);
            // Axes the scroll view can't move along keep their current offset, so the spring moves
            // only along scrollable axes.
            if (!scroll.canMoveHorizontally) constraint.x = panel.transform.localPosition.x;
            if (!scroll.canMoveVertically) constraint.y = panel.transform.localPosition.y;

            SpringPanel.Begin(panel.cachedGameObject, constraint, 6f);
        }
    }   

    public static void SpriteFitHeight(UISprite sp, float fitHeight)
    {
        var atlasSp = sp.GetAtlasSprite();
        if (atlasSp == null)
        {
            Debug.LogError(sp.spriteName);
            return;
        }
        // Width follows the atlas aspect ratio, e.g. a 200x100 sprite with fitHeight 50 gets width
        // 100. Both sizes are cut to int.
        var w = fitHeight / atlasSp.height * atlasSp.width;
        sp.SetDimensions((int)w, (int)(fitHeight));
    }

    public static void AdjustSprite(UISprite sp, float maxH = 800)
    {
        var atlasSp = sp.GetAtlasSprite();
        if (atlasSp == null)
        {
            Debug.LogError(sp.spriteName);
            return;
        }
        float width = atlasSp.width;
        float height = atlasSp.height;

        // Only shrinks, never enlarges. For example 400x1000 with maxH 800 gives 320x800.
        if (height > maxH)
        {
            width /= height / maxH;
            height = maxH;
        }
        sp.SetDimensions((int)width, (int)height);
    }

    public static void AdjustSprite(UISprite sp, float maxH ,float maxW)
    {
        var atlasSp = sp.GetAtlasSprite();
        if (atlasSp == null)
        {
            Debug.LogError(sp.spriteName);
            return;
        }
        float width = atlasSp.width;
        float height = atlasSp.height;

        // Compares the sprite's aspect with the box's: a wider sprite is limited by width,
        // otherwise by height. For example 1000x500 in a 400x400 box has ratio 2 > 1, so it
        // becomes 400x200. Sprites already inside the box keep their atlas size.
        if (width / height > maxW / maxH)
        {
            if(width > maxW)
            {
                height /= width / maxW;
                width = maxW;
            }
        }
        else 
        {
            if (height > maxH)
            {
                width /= height / maxH;
                height = maxH;
            }
        }

        sp.SetDimensions((int)width, (int)height);
    }

    
    
}
