/*
 * Shows a grid of ending puzzle pieces, 8 endings by 5 difficulty levels. OnEnable shows the
 * overall percent and scales the panel to fit. EnablePuzzleEffect reveals owned pieces one at a
 * time in random order and, at 100%, swaps in the full image. EnablePuzzle shows the same end
 * state without animation, while DisablePuzzle and OnDisable reset every piece to hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIEndingCollectionPuzzle : MonoBehaviour 
{
    // 컨텐츠 사이즈 Ratio.
    public RectTransform puzzlePanelRectTransform;

    public Image imageOrigin;
    public Image imagePuzzleBG;

    /// <summary>
    /// Indexed as [ending-1, level-1].
    /// </summary>
    public Transform[, ] puzzleBlocks;

    public UIImageNumbers uiImageNumbers;

    public float speed = 0.01f;

    public float effectDelay = 1.0f;

    private CanvasGroup groupBlocks;
    private int mPercent;

    void Awake()
    {
        Transform block = puzzlePanelRectTransform.FindChild("Blocks");
        groupBlocks = block.GetComponent<CanvasGroup>();
        // Children are found by name as "PuzzleBlock" plus ending plus level, e.g. "PuzzleBlock35"
        // goes to [2,4]. This works only while both numbers are single digits.
        puzzleBlocks = new Transform[8, 5];

        for (int index = 1; index <= 8; index++)
        {
            for (int level = 1; level <= 5; level++)
            {
                puzzleBlocks[index - 1, level - 1] = block.FindChild("PuzzleBlock" + index + level);
            }
        }
    }

    void OnEnable()
    {
        mPercent = Singleton<AccountManager>.Instance.CollectionEnding.GetAllCollectEdingPercent();

        uiImageNumbers.SetValue(mPercent);

        StartCoroutine("Resize");
    }

    IEnumerator Resize()
    {
        // Waits one frame so layout has settled before sizes are read.
        yield return null;

        var rect = RectTransformUtility.PixelAdjustRect(gameObject.GetComponent<RectTransform>(), gameObject.GetComponent<Canvas>());
        var width = rect.width;

        var left = puzzlePanelRectTransform.anchoredPosition.x;

        // Fits the panel into the width to its right, less a 40-unit margin, and never enlarges
        // it. For example, width 1000, left 100 and panel width 1000 give ratio 0.86.
        float x = width - left - 40f;
        float ratio = x / puzzlePanelRectTransform.sizeDelta.x;

        if (ratio > 1.0f)
        {
            ratio = 1.0f;
        }

        puzzlePanelRectTransform.localScale = new Vector3(ratio, ratio, 1.0f);
    }

    void OnDisable()
    {
        StopCoroutine("Resize");

        // Turns animators off and resets scale and rotation so a later reveal or static display
        // starts from the resting pose.
        groupBlocks.GetComponent<Animator>().enabled = false;

        for (int index = 1; index <= 8; index++)
        {
            for (int level = 1; level <= 5; level++)
            {
                Transform block = puzzleBlocks[index - 1, level - 1];
                block.GetComponent<Animator>().enabled = false;
                block.gameObject.SetActive(false);
                block.transform.localScale = Vector3.one;
                block.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
        }

        StopCoroutine("UpdatePuzzleEffect");
    }

    public void EnablePuzzleEffect()
    {
        StartCoroutine("UpdatePuzzleEffect");
        Global.soundManager.PlayBGM("SFX_UI_EndingCollection_Puzzle", false, eBgmType.Stack);
    }
    
    IEnumerator UpdatePuzzleEffect()
    {
        yield return new WaitForSeconds(1.5f);

        List<int> collectBlockIndex = new List<int>();

        // 퍼즐조각중 획득한 리스트 분류.
        for (int index = 1; index <= 8; index++)
        {
            for (int level = 1; level <= 5; level++)
            {
                if (Singleton<AccountManager>.Instance.CollectionEnding.CheckCollectionEnding(index, (LevelofDifficulty)level))
                {
                    // Each owned piece is packed as ending*10+level, e.g. ending 7 level 3 is 73
                    // and is later split back with /10 and %10. This works because level never
                    // exceeds 5.
                    collectBlockIndex.Add(index*10 + level);
                }
            }
        }

        int loopIndex = collectBlockIndex.Count;
        while (0 < collectBlockIndex.Count)
        {
            // 조각내서 보여주기.
            int randomIndex = UnityEngine.Random.Range(0, collectBlockIndex.Count);
            int index = collectBlockIndex[randomIndex];
            int endingIndex = index / 10;
            int level = index % 10;

            Transform block = puzzleBlocks[endingIndex -1, level - 1];
            
            // Moving the piece to the last sibling draws it above the pieces already shown.
            block.SetAsLastSibling();

            block.gameObject.SetActive(true);
            block.GetComponent<Animator>().enabled = true;
            Global.soundManager.PlayAudioUI("SFX_UI_EndingCollection_Piece", string.Empty);

            collectBlockIndex.RemoveAt(randomIndex);

            yield return new WaitForSeconds(effectDelay);

            loopIndex--;
        }

        // The full picture and group animation run only after every piece has been revealed, and
        // only at 100%.
        if (Singleton<AccountManager>.Instance.CollectionEnding.GetAllCollectEdingPercent() == 100)
        {
            yield return new WaitForSeconds(0.5f);

            imageOrigin.gameObject.SetActive(true);
            imagePuzzleBG.gameObject.SetActive(false);
            groupBlocks.GetComponent<Animator>().enabled = true;
        }
    }

    public void EnablePuzzle()
    {
        if (Singleton<AccountManager>.Instance.CollectionEnding.GetAllCollectEdingPercent() == 100)
        {
            imageOrigin.gameObject.SetActive(true);
            imagePuzzleBG.gameObject.SetActive(false);
            // At 100% the original image stands in for the pieces, and setting alpha to 0 hides
            // the whole block group.
            groupBlocks.alpha = 0.0f;
        }
        else
        {
            groupBlocks.alpha = 1.0f;

            for (int index = 1; index <= 8; index++)
            {
                for (int level = 1; level <= 5; level++)
                {
                    if (Singleton<AccountManager>.Instance.CollectionEnding.CheckCollectionEnding(index, (LevelofDifficulty)level))
                    {
                        // Owned pieces are shown at rest with their animators off, so they appear
                        // already in place.
                        Transform block = puzzleBlocks[index - 1, level - 1];
                        block.GetComponent<Animator>().enabled = false;
                        block.gameObject.SetActive(true);
                        block.transform.localScale = Vector3.one;
                        block.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    }
                }
            }
        }
    }

    public void DisablePuzzle()
    {
        // Alpha returns to 1 because EnablePuzzle may have set it to 0.
        groupBlocks.alpha = 1.0f;
        groupBlocks.GetComponent<Animator>().enabled = false;

        imageOrigin.gameObject.SetActive(false);
        imagePuzzleBG.gameObject.SetActive(true);

        for (int index = 1; index <= 8; index++)
        {
            for (int level = 1; level <= 5; level++)
            {
                Transform block = puzzleBlocks[index - 1, level - 1];
                block.gameObject.SetActive(false);
                block.GetComponent<Animator>().enabled = false;
            }
        }
    }
}
