/*
 * Lays out photos in the order produced by the password component: passwords[i] names the photo
 * moved to slot i, so {2, 0, ...} puts photo 2 at positions[0] and photo 0 at positions[1].
 */
using UnityEngine;

public class LostChildrenPuzzleReferenceBehaviour : MonoBehaviour
{
    public Transform[] photos;
    public Transform[] positions;

    void OnLoaded(int[] passwords)
    {
        this.ArrangePhotos(passwords);
    }

    void OnGeneratePassword(int[] passwords)
    {
        this.ArrangePhotos(passwords);
    }

    void ArrangePhotos(int[] passwords)
    {
        if (passwords == null || passwords.Length == 0 || passwords[0] == -1)
        {
            return;
        }
        for (int i = 0; i < passwords.Length; i++)
        {
            this.photos[passwords[i]].position = this.positions[i].position;
        }
    }
}
