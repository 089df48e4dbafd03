/*
 * Lays out the picture pieces the player has collected and finishes the picture once all three are
 * held and laid in place. OnStart shows each piece for which the player holds one of three
 * consecutive item IDs and scatters it at a random spot within its drag bounds. With three pieces
 * held, CoroutineUpdate checks each second whether the player has dragged every piece onto its
 * place; then it snaps them in, stops the dragging and fires the clear trigger. OnEnd hides the
 * pieces again.
 */
using System;
using System.Collections;
using UnityEngine;

public class PiecesOfPictureBehaviour : MonoBehaviour
{
    public int[] itemIDs;
    public DragObjectBehaviour[] pieces;
    public Vector3[] piecePositions;

    public EventTrigger clearTrigger;

    void Start()
    {
        // Pieces start hidden; pieces must be at least as long as itemIDs.
        for (int i = 0; i < this.itemIDs.Length; i++)
        {
            this.pieces[i].gameObject.SetActive(false);
        }
    }

    public void OnStart(EventTriggerMessage message)
    {
        // Stops a finishing sequence already under way before laying the pieces out again.
        this.StopAllCoroutines();

        int haveCount = 0;
        if (this.itemIDs != null)
        {
            for (int i = 0; i < this.itemIDs.Length; i++)
            {
                // Holding itemIDs[i], itemIDs[i] + 1 or itemIDs[i] + 2 counts as holding piece i.
                if (Global.playerInfo.HasItem(this.itemIDs[i]) || Global.playerInfo.HasItem(this.itemIDs[i] + 1) || Global.playerInfo.HasItem(this.itemIDs[i] + 2))
                {
                    this.pieces[i].gameObject.SetActive(true);
                    // The collider is switched back on in case it was disabled before.
                    this.pieces[i].GetComponent<Collider>().enabled = true;
                    Vector3 pos = this.pieces[i].transform.localPosition;
                    // Only x and y are randomized between the piece's min and max; z keeps its
                    // current value.
                    pos.x = UnityEngine.Random.Range(this.pieces[i].minPosition.x, this.pieces[i].maxPosition.x);
                    pos.y = UnityEngine.Random.Range(this.pieces[i].minPosition.y, this.pieces[i].maxPosition.y);
                    this.pieces[i].transform.localPosition = pos;
                    this.pieces[i].Refresh();
                    haveCount++;
                }
                else
                {
                    this.pieces[i].gameObject.SetActive(false);
                }
            }
        }

        // Exactly three held pieces start the placement check; with fewer, the pieces stay
        // scattered.
        if (haveCount == 3)
            this.StartCoroutine("CoroutineUpdate");
    }

    public void OnEnd()
    {
        this.StopAllCoroutines();
        for (int i = 0; i < this.itemIDs.Length; i++)
        {
            this.pieces[i].gameObject.SetActive(false);
        }
    }

    IEnumerator CoroutineEnd()
    {
        // For half a second, every piece is set to its target x and y with z forced to 0 on every
        // frame, so dragging during this time cannot move them away; piecePositions must be at
        // least as long as pieces.
        for (float time = Time.deltaTime; time < 0.5f; time += Time.deltaTime)
        {
            for (int i = 0; i < pieces.Length; i++)
            {
                Vector3 p = this.piecePositions[i];
                p.z = 0.0f;
                this.pieces[i].transform.localPosition = p;
            }
            yield return null;
        }

        // Waits two seconds before firing the clear trigger, then one more second before ending.
        yield return new WaitForSeconds(2.0f);
        if (this.clearTrigger != null && this.clearTrigger.gameObject.activeInHierarchy)
        {
            this.clearTrigger.Trigger();
        }
        yield return new WaitForSeconds(1.0f);
    }

    IEnumerator CoroutineUpdate()
    {
        yield return null;
        int matched = 0;

        while (true)
        {
            matched = 0;
            for (int i = 0; i < pieces.Length; i++)
            {
                if (this.pieces[i].gameObject.activeSelf)
                {
                    if ((this.pieces[i].transform.localPosition - piecePositions[i]).sqrMagnitude < (0.03f * 0.03f))
                    {
                        matched++;
                        continue;
                    }
                }
                break;
            }

            if (matched == pieces.Length)
            {
                GameManager.instance.pointCamera.touchPanel.Reset();
                for (int i = 0; i < pieces.Length; ++i)
                {
                    if (this.pieces[i].gameObject.activeSelf)
                        this.pieces[i].GetComponent<Collider>().enabled = false;
                }

                for (float time = Time.deltaTime; time < 0.5f; time += Time.deltaTime)
                {
                    for (int i = 0; i < pieces.Length; i++)
                    {
                        Vector3 p = this.piecePositions[i];
                        p.z = 0.0f;
                        this.pieces[i].transform.localPosition = Vector3.Lerp(this.pieces[i].transform.localPosition, p, Time.deltaTime * 10.0f);
                    }
                    yield return null;
                }
                for (int i = 0; i < pieces.Length; i++)
                {
                    Vector3 p = this.piecePositions[i];
                    p.z = 0.0f;
                    this.pieces[i].transform.localPosition = p;
                }

                yield return null;
                if (this.clearTrigger != null && this.clearTrigger.gameObject.activeInHierarchy)
                {
                    this.clearTrigger.Trigger();
                }
                break;
            }

            yield return new WaitForSeconds(1.0f);
        }
    }
}
