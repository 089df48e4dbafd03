/*
 * Lets UI raycasts hit this image only where its sprite's pixel alpha is above 0.3. The screen
 * point becomes a point in the rect, is mapped to a texel of the sprite, and is read from the
 * texture. Sliced images keep their borders at one rect unit per pixel and stretch the middle. All
 * other types, Filled included, scale the whole rect onto the sprite.
 */
using UnityEngine;
using Utils;

[RequireComponent(typeof(RectTransform), typeof(UnityEngine.UI.Image))]
public class RaycastMaskFilter : MonoBehaviour, ICanvasRaycastFilter
{
    UnityEngine.UI.Image _image;
    /// <summary>
    /// Cached once in Start, so a sprite assigned later is not used for testing.
    /// </summary>
    Sprite _sprite;

    void Start()
    {
        _image = GetComponent<UnityEngine.UI.Image>();
        if (_image != null)
            _sprite = _image.sprite;
    }

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // With no image or sprite every point counts as a hit, as happens before Start runs or
        // after a read failure.
        if (_image == null || _sprite == null)
            return true;

        RectTransform t = (RectTransform)transform;

        Vector2 local;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(t, sp, eventCamera, out local);

        // Local point measured from the rect's lower-left corner
        Vector2 p = new Vector2(
            (local.x + (t.pivot.x * t.rect.width)),
            (local.y + (t.pivot.y * t.rect.height))
            );

        int x = 0;
        int y = 0;

        switch (_image.type)
        {
            case UnityEngine.UI.Image.Type.Sliced:
                Vector4 border = _sprite.border;
                if (p.x < border.x)
                {
                    x = Mathf.FloorToInt(_sprite.textureRect.x + p.x);
                }
                else if (p.x > t.rect.width - border.z)
                {
                    x = Mathf.FloorToInt(_sprite.textureRect.x + _sprite.textureRect.width - (t.rect.width - p.x));
                }
                else
                {
                    // The middle section scales proportionally. For a rect 200 wide and a sprite
                    // 100 wide at x 0 with 10-pixel side borders, p.x 100 gives 10 + 90/180 × 80 =
                    // 50, p.x 5 gives 5, and p.x 195 gives 95.
                    x = Mathf.FloorToInt(
                        (_sprite.textureRect.x + border.x)
                        + ((p.x - border.x) / (t.rect.width - border.x - border.z)) * (_sprite.textureRect.width - border.x - border.z));
                }
                if (p.y < border.y)
                {
                    y = Mathf.FloorToInt(_sprite.textureRect.y + p.y);
                }
                else if (p.y > t.rect.height - border.w)
                {
                    y = Mathf.FloorToInt(_sprite.textureRect.y + _sprite.textureRect.height - (t.rect.height - p.y));
                }
                else
                {
                    y = Mathf.FloorToInt(
                        (_sprite.textureRect.y + border.y)
                        + ((p.y - border.y) / (t.rect.height - border.y - border.w)) * (_sprite.textureRect.height - border.y - border.w));
                }
                break;

            case UnityEngine.UI.Image.Type.Filled: // Unsupported
            case UnityEngine.UI.Image.Type.Simple:
            default:
                // A point halfway across the rect lands halfway across the sprite: with a
                // 100-pixel-wide sprite rect, that is texel x + 50.
                x = Mathf.FloorToInt(_sprite.textureRect.x + _sprite.textureRect.width * (p.x / t.rect.width));
                y = Mathf.FloorToInt(_sprite.textureRect.y + _sprite.textureRect.height * (p.y / t.rect.height));
                break;
        }

        try
        {
            // GetPixel throws UnityException when the texture cannot be read.
            return _sprite.texture.GetPixel(x, y).a > 0.3f;
        }
        catch (UnityException)
        {
            WDLogger.LogError("Mask texture not readable, set your sprite to Texture Type 'Advanced' and check 'Read/Write Enabled'", this);
            // And make sure it's not a packed sprite, otherwise uv-mapping gets really complicated...
            _image = null;
            _sprite = null;
            return true;
        }
    }
}
