/*
 * Draws a soft drop shadow from nine faint copies of the glyphs: one at effectDistance and eight
 * around it spaced by blurSpread, each at a quarter of effectColor's alpha, for example 0.8
 * becomes 0.2. Areas where layers overlap therefore come out darker than the fringe. With
 * onlyInitialCharactersDropShadow set, the copies come only from the last characterCountVisible*6
 * vertices, six per visible character, and the full original stream is appended after the shadows.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[RequireComponent (typeof (WText))]
public class WTextEffectShadow : Shadow
{
    protected WTextEffectShadow() {}

    [SerializeField]
    private float m_BlurSpread = 1f;

    public float blurSpread {
        get { return m_BlurSpread; }
        set {
            m_BlurSpread = value;
            if (graphic != null) {
                graphic.SetVerticesDirty();
            }
        }
    }

    [SerializeField]
    private bool m_OnlyInitialCharactersDropShadow = true;

    public bool onlyInitialCharactersDropShadow  {
        get { return m_OnlyInitialCharactersDropShadow; }
        set {
            m_OnlyInitialCharactersDropShadow = value;
            if (graphic != null) {
                graphic.SetVerticesDirty();
            }
        }
    }

    public override void ModifyMesh (VertexHelper vh)
    {
        if (!IsActive ()){ return; }

        var verts = new List<UIVertex> ();
        vh.GetUIVertexStream (verts);

        var start = verts.Count;
        var text = GetComponent<Text>();
        var partVerts = new List<UIVertex> ();
        if( onlyInitialCharactersDropShadow ){
            // GetRange returns a new list, so the shadow passes below don't grow verts; in the
            // else branch partVerts is verts itself.
            partVerts = verts.GetRange( start - text.cachedTextGenerator.characterCountVisible * 6, text.cachedTextGenerator.characterCountVisible * 6 );
        }else{
            partVerts = verts;
        }

        var neededCpacity = partVerts.Count * 10;
        if(partVerts.Capacity < neededCpacity){
            partVerts.Capacity = neededCpacity;
        }//cacheCapacity

        Color effectColorAlphaset = effectColor;
        effectColorAlphaset.a /= 4f;
        //the first ring shadow.
        var start2 = 0;
        var end2 = partVerts.Count;
        // This pass turns the M selected vertices into shadow and appends an untouched copy. Each
        // loop pass then shadows the latest copy, ending at 10×M vertices, which matches the
        // capacity set above.
        ApplyShadowZeroAlloc(partVerts, effectColorAlphaset, start2, partVerts.Count, effectDistance.x, effectDistance.y);

        //from second to ninth ring shadow.
        for(int i=-1; i<=1; ++i){
            for(int j=-1; j<=1; ++j){
                if( !( ( i==0 ) & ( j==0 ) ) ){
                    start2 = end2;
                    end2 = partVerts.Count;
                    // The skipped centre was drawn by the first pass. For example, distance (1,-1)
                    // with spread 1 gives (0,-2), (0,-1), (0,0), (1,-2), (1,0), (2,-2), (2,-1) and
                    // (2,0).
                    ApplyShadowZeroAlloc(partVerts, effectColorAlphaset, start2, partVerts.Count, effectDistance.x + i*blurSpread, effectDistance.y + j*blurSpread);
                }
            }
        }

        if( onlyInitialCharactersDropShadow ){
            // This drops the trailing untouched copy of the selection and appends the whole
            // original stream, leaving nine shadow layers followed by every glyph.
            partVerts.RemoveRange( partVerts.Count - text.cachedTextGenerator.characterCountVisible * 6, text.cachedTextGenerator.characterCountVisible * 6 );//GetRangeの分だけ消去
            partVerts.AddRange( verts );//resume。GetRange前の状態にする。
        }

        //文字効果のシェーダーを利用している際には、
        //通常テキスト（何の変化も加えていない元データの文字） vs 追加部分文字　を判断する仕組みを作らなければいけない。
        //さもなくば、常時uv1を初期化することによって文字効果があれば無効になってしまう。

        if( text.material.shader == Shader.Find( "Text Effects/Fancy Text" ) ){
            // In both branches partVerts.Count - start is exactly the number of shadow vertices,
            // so only those lose their uv1.
            for (int i=0; i < partVerts.Count - start; i++) {
                var temp = partVerts[i];
                temp.uv1 = new Vector2(0,0);
                partVerts[i] = temp;
            }
        }

        vh.Clear ();
        vh.AddUIVertexTriangleStream (partVerts);
    }
}
