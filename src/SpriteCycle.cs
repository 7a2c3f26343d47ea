/*
 * Lays the sprites end to end and scrolls them as a looping strip. Setting position rebuilds the
 * row from x 0 and sums the sprite widths. It then shifts every sprite by position modulo that
 * total, moving any sprite that falls off one end to the other. The offset field moves the whole
 * strip by a fraction of its width. Awake and OnValidate both reset position to 0.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class SpriteCycle : MonoBehaviour
{
    public List<SpriteRenderer> spriteRenderers=new List<SpriteRenderer>();
    [Range(0.0f,1.0f)]
    public float offset=0.0f;

    /// <summary>
    /// Stored after division by the x scale, so the getter returns the local value. For example,
    /// setting 4 at scale 2 later reads back as 2.
    /// </summary>
    private float mPosition=0.0f;
    private float totalWidth=1.0f;

    public float position
    {
        get
        {
            return mPosition;
        }
        set
        {
            // Dividing by a positive x scale turns the given distance into local units; zero or
            // negative scale leaves it undivided.
            float scale=transform.localScale.x;
            mPosition=value;
            if(scale>0.0f)
            {
                mPosition=mPosition/scale;
            }
            Vector3 pos=Vector3.zero;
            // Null renderers and renderers without a sprite are skipped and take up no width.
            totalWidth=0.0f;
            for(int i=0;i<spriteRenderers.Count;i++)
            {
                SpriteRenderer spriteRenderer=spriteRenderers[i];
                if(spriteRenderer&&spriteRenderer.sprite)
                {
                    spriteRenderer.transform.localPosition=pos;
                    pos.x+=spriteRenderer.sprite.bounds.size.x;
                    totalWidth+=spriteRenderer.sprite.bounds.size.x;
                }
            }
            // For example, widths 2, 2 and 2 give a total of 6, so position 7 gives a shift of 1.
            // A negative position keeps its sign under %. With no valid sprites, this is NaN, but
            // the loop below then does nothing.
            float offset=mPosition%totalWidth;
            for(int i=0;i<spriteRenderers.Count;i++)
            {
                SpriteRenderer spriteRenderer=spriteRenderers[i];
                if(spriteRenderer&&spriteRenderer.sprite)
                {
                    Vector3 vec=spriteRenderer.transform.localPosition+Vector3.right*offset;
                    // Because the shift is less than the total width, one wrap is enough. For
                    // example, with widths 2, 2, 2 and a shift of -3, the sprite at 0 moves to -3
                    // and wraps to 3, while the sprite at 2 goes to -1 and stays.
                    if(vec.x<=-spriteRenderer.sprite.bounds.size.x)
                    {
                        vec.x+=totalWidth;
                    }
                    else if(vec.x>totalWidth)
                    {
                        vec.x-=totalWidth;
                    }
                    // This is the field, not the local shift: offset 0.5 moves the whole strip
                    // left by half its width.
                    vec.x-=this.offset*totalWidth;
                    spriteRenderer.transform.localPosition=vec;
                }
            }
        }
    }

    private void Awake()
    {
        position=0.0f;
    }

    private void OnValidate()
    {
        position=0.0f;
    }
}
