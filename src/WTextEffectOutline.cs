/*
 * Draws an outline around text by stacking eight offset copies of the glyph vertices behind the
 * original: four diagonal and four along the axes, all in effectColor. Each ApplyShadowZeroAlloc
 * pass recolours and moves the range it is given and appends an untouched copy of it. The next
 * pass works on that fresh copy, so the true glyphs always end up last in the stream and are drawn
 * on top.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text Effects.
/// Text　的テキスト効果でも多彩な表現できるように改造しました。
/// Add this script to a text GameObject to get yourself a outline text.
/// </summary>
[RequireComponent (typeof (WText))]
public class WTextEffectOutline : Shadow 
{
    protected WTextEffectOutline() {}

    public override void ModifyMesh (VertexHelper vh)
    {
        if (!IsActive ()){ return; }

        var verts = new List<UIVertex> ();
        vh.GetUIVertexStream (verts);

        var neededCpacity = verts.Count * 5;
        if(verts.Capacity < neededCpacity){
            verts.Capacity = neededCpacity;
        }

        var start = verts.Count;
        var start2 = 0;
        var end2 = 0;

        // Only the four corners, where i and j are both ±1, pass the test. Scaling by 0.707 keeps
        // the diagonal offset about as long as the axis ones; for example, distance (2,2) gives
        // offsets of (±1.414, ±1.414).
        for(int i=-1; i<=1; ++i){
            for(int j=-1; j<=1; ++j){
                if( !( ( i==0 ) || ( j==0 ) ) ){
                    start2 = end2;
                    end2 = verts.Count;
                    ApplyShadowZeroAlloc(verts, effectColor, start2, verts.Count, i*effectDistance.x*0.707f, j*effectDistance.y*0.707f);
                }
            }
        }

        start2 = end2;
        end2 = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, start2, verts.Count, -effectDistance.x, 0);
        start2 = end2;
        end2 = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, start2, verts.Count, effectDistance.x, 0);

        start2 = end2;
        end2 = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, start2, verts.Count, 0, -effectDistance.y);
        start2 = end2;
        end2 = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, start2, verts.Count, 0, effectDistance.y);

        //文字効果のシェーダーを利用している際には、
        //通常テキスト（何の変化も加えていない元データの文字） vs 追加部分文字　を判断する仕組みを作らなければいけない。
        //さもなくば、常時uv1を初期化することによって文字効果があれば無効になってしまう。

        if( GetComponent<Text>().material.shader == Shader.Find( "Text Effects/Fancy Text" ) ){
            // verts.Count - start is the number of vertices in the eight shadow layers, so zeroing
            // their uv1 leaves the uv1 of the final original glyphs untouched.
            for (int i=0; i < verts.Count - start; i++) {
                var temp = verts[i];
                temp.uv1 = new Vector2(0.0f, 0.0f);
                verts[i] = temp;
            }
        }

        vh.Clear ();
        vh.AddUIVertexTriangleStream (verts);
    }
}
