/*
 * Drives one picture tile that shows or hides a named image on each button press. A press either
 * unloads what is shown or tries, in order, a sprite from SpriteLibrary, a texture already in
 * TextureLibrary, and finally a download into TextureLibrary. Each setter removes the other image
 * component before adding its own, so picture carries an Image for sprites or a RawImage for
 * textures. _sprite and _texture record which one is showing, and the unload branches test them in
 * that order.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CelebPanel : MonoBehaviour
{
    public string celebName;

    public Button button;
    public Text text;
    public Image loading;
    public GameObject picture;

    private SpriteLibrary _spriteLibrary;
    private TextureLibrary _textureLibrary;

    private Sprite _sprite;
    private Texture2D _texture;

    void Start()
    {
        _spriteLibrary = SpriteLibrary.instance;
        _textureLibrary = TextureLibrary.instance;

        // CelebPanels sets celebName right after Instantiate, and Start runs later, so the name is
        // already assigned here.
        gameObject.name = celebName;
        text.text = celebName;

        loading.gameObject.SetActive(false);
        picture.SetActive(false);
    }

    public void OnButton()
    {
        // Ignore button if a download process is occuring
        if (loading.gameObject.activeInHierarchy)
        {
            return;
        }

        // If sprite and loaded, we want to unload it
        if (_sprite)
        {
            var image = picture.GetComponent<Image>();
            if (image != null)
            {
                DestroyImmediate(image);
            }
            _sprite = null;
            // Removing the Image and clearing the reference first leaves the sprite unreferenced
            // before Resources.UnloadUnusedAssets runs.
            StartCoroutine(UnloadUnusedAssets());
        }
        // If texture is loaded, we want to unload it
        else if (_texture)
        {
            var image = picture.GetComponent<RawImage>();
            if (image != null)
            {
                DestroyImmediate(image);
            }
            _texture = null;
            StartCoroutine(UnloadUnusedAssets());
        }
        // Sprite and texture are unloaded
        else
        {
            // Try and find the sprite in the library!
            var success = TrySetSprite();
            if (success)
            {
                return;
            }

            // If TextureLibrary already has a download running for this name, the press does
            // nothing rather than start a second one.
            var isDownloading = _textureLibrary.IsTextureDownloading(celebName);
            if (isDownloading)
            {
                return;
            }

            // Try and find the texture in the library!
            success = TrySetTexture();
            if (success)
            {
                return;
            }

            // Failed to find the sprite and/or texture.. download it and try again!
            loading.gameObject.SetActive(true);
            // The callback hides the spinner whatever the outcome and shows the texture only when
            // result is true. A failed download leaves the tile empty, so the next press tries
            // again.
            _textureLibrary.DownloadTexture(celebName, (result) =>
            {
                loading.gameObject.SetActive(false);
                if (result)
                {
                    TrySetTexture();
                }
            });
        }
    }

    private bool TrySetSprite()
    {
        var name = celebName;
        var exists = _spriteLibrary.DoesSpriteExist(name);
        if (exists)
        {
            var rawImage = picture.GetComponent<RawImage>();
            if (rawImage != null)
            {
                DestroyImmediate(rawImage);
            }
            var image = picture.GetComponent<Image>();
            if (image == null)
            {
                image = picture.AddComponent<Image>();
            }
            // The sprite is fetched only after any RawImage is removed and an Image is in place.
            // Picture is shown on success and hidden otherwise.
            _sprite = _spriteLibrary.InstantiateSprite(name);
            image.sprite = _sprite;
            picture.SetActive(true);
            return true;
        }
        picture.SetActive(false);
        return false;
    }

    private bool TrySetTexture()
    {
        var name = celebName;
        var exists = _textureLibrary.DoesTextureExist(name);
        if (exists)
        {
            _texture = _textureLibrary.InstantiateTexture(name);
            var image = picture.GetComponent<Image>();
            if (image != null)
            {
                DestroyImmediate(image);
            }
            var rawImage = picture.GetComponent<RawImage>();
            if (rawImage == null)
            {
                rawImage = picture.AddComponent<RawImage>();
            }
            rawImage.texture = _texture;
            picture.SetActive(true);
            return true;
        }
        picture.SetActive(false);
        return false;
    }

    IEnumerator UnloadUnusedAssets()
    {
        print("UnloadUnusedAssets");
        // Waits one frame before starting the unload, then yields on the unload operation until it
        // finishes.
        yield return null;
        yield return Resources.UnloadUnusedAssets();
    }
}
