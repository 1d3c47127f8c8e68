/*
 * Downloads one PNG, saves it to persistent storage as PNG or JPG, reloads those files and draws
 * up to three textures. The textures dictionary, keyed by the three constants, is the shared
 * state, and a null entry means that slot is empty. Each action carries a Tweak attribute that
 * names a bool method checking the state the action needs, such as a downloaded texture before
 * saving.
 */
using UnityEngine;
using Toolbox;
using System.Collections;
using Common.Support;
using System.IO;
using System.Collections.Generic;

public class DownloadPNG : MonoBehaviour
{
    const int PNGFROMWEB = 0;
    const int PNGFROMDISK = 1;
    const int JPGFROMDISK = 2;

    [Watch]
    private string url;

    [Watch]
    private string pngPath;

    [Watch]
    private bool pngExistsOnDisk;

    [Watch]
    private string jpgPath;

    [Watch]
    private bool jpgExistsOnDisk;

    [Watch]
    private string imageName = "David-Beckham";

    private Dictionary<int, Texture2D> textures = new Dictionary<int, Texture2D>();

    private float imageSize = 256f;

    void Start()
    {
        // The URL and both file paths are built from imageName, so changing that field changes all
        // three.
        url = "http://images.example/!dev/" + imageName + ".png";

        pngPath = Application.persistentDataPath + "/" + imageName + ".png";
        pngExistsOnDisk = DoesPNGExistOnDisk();

        jpgPath = Application.persistentDataPath + "/" + imageName + ".jpg";
        jpgExistsOnDisk = DoesJPGExistOnDisk();

        // Filling all three keys up front lets OnGUI and the Can* checks index the dictionary
        // without a missing-key exception.
        textures[PNGFROMWEB] = null;
        textures[PNGFROMDISK] = null;
        textures[JPGFROMDISK] = null;

        // Half the screen width, so two tiles fill a row; on a 1080-pixel-wide screen each tile is
        // 540 square.
        imageSize = Screen.width / 2f;
    }

	/// <summary>
	/// The web PNG goes top-left, the disk PNG below it and the disk JPG to the right of that;
	/// empty slots are skipped.
	/// </summary>
	void OnGUI()
    {
        var texture = textures[PNGFROMWEB];
        if (texture != null)
        {
            GUI.DrawTexture(new Rect(0, 0, imageSize, imageSize), texture);
        }

        texture = textures[PNGFROMDISK];
        if (texture != null)
        {
            GUI.DrawTexture(new Rect(0, imageSize, imageSize, imageSize), texture);
        }

        texture = textures[JPGFROMDISK];
        if (texture != null)
        {
            GUI.DrawTexture(new Rect(imageSize, imageSize, imageSize, imageSize), texture);
        }
	}

    // PNG

    private bool DoesPNGExistOnDisk()
    {
        return File.Exists(pngPath);
    }

    [Tweak(Label = "Delete PNG On Disk", IsEnabled = "CanDeletePNG")]
    void DeletePNG()
    {
        File.Delete(pngPath);
        pngExistsOnDisk = DoesPNGExistOnDisk();
    }

    bool CanDeletePNG()
    {
        return pngExistsOnDisk;
    }

    [Tweak(Label = "Save PNG To Disk", IsEnabled = "CanSavePNG")]
    void SavePNG()
    {
        // Both save actions re-encode the downloaded texture rather than write the raw downloaded
        // bytes.
        var bytes = textures[PNGFROMWEB].EncodeToPNG();
        File.WriteAllBytes(pngPath, bytes);

        pngExistsOnDisk = DoesPNGExistOnDisk();
    }

    bool CanSavePNG()
    {
        return !pngExistsOnDisk && textures[PNGFROMWEB] != null;
    }

    [Tweak(Label = "Load PNG From Disk", IsEnabled = "CanLoadPNG")]
    void LoadPNG()
    {
        var bytes = File.ReadAllBytes(pngPath);
        // LoadImage resizes the texture to the decoded image, so the initial 4x4 size does not
        // limit it.
        textures[PNGFROMDISK] = new Texture2D(4, 4);
        textures[PNGFROMDISK].LoadImage(bytes);
    }

    bool CanLoadPNG()
    {
        // Loading is allowed only while the slot is empty, so a loaded texture has to be destroyed
        // before it can be loaded again.
        return pngExistsOnDisk && textures[PNGFROMDISK] == null;
    }

    // JPG

    private bool DoesJPGExistOnDisk()
    {
        return File.Exists(jpgPath);
    }

    [Tweak(Label = "Delete JPG On Disk", IsEnabled = "CanDeleteJPG")]
    void DeleteJPG()
    {
        File.Delete(jpgPath);
        jpgExistsOnDisk = DoesJPGExistOnDisk();
    }

    bool CanDeleteJPG()
    {
        return jpgExistsOnDisk;
    }

    [Tweak(Label = "Save JPG To Disk", IsEnabled = "CanSaveJPG")]
    void SaveJPG()
    {
        var bytes = textures[PNGFROMWEB].EncodeToJPG();
        File.WriteAllBytes(jpgPath, bytes);

        jpgExistsOnDisk = DoesJPGExistOnDisk();
    }

    bool CanSaveJPG()
    {
        return !jpgExistsOnDisk && textures[PNGFROMWEB] != null;
    }

    [Tweak(Label = "Load JPG From Disk", IsEnabled = "CanLoadJPG")]
    void LoadJPG()
    {
        var bytes = File.ReadAllBytes(jpgPath);
        textures[JPGFROMDISK] = new Texture2D(4, 4);
        textures[JPGFROMDISK].LoadImage(bytes);
    }

    bool CanLoadJPG()
    {
        return jpgExistsOnDisk && textures[JPGFROMDISK] == null;
    }

    [Tweak(PNGFROMWEB, Label = "Destroy PNG From Web", IsEnabled = "CanDestroy")]
    [Tweak(PNGFROMDISK, Label = "Destroy PNG From Disk", IsEnabled = "CanDestroy")]
    [Tweak(JPGFROMDISK, Label = "Destroy JPG From Disk", IsEnabled = "CanDestroy")]
    void Destroy(int id)
    {
        // The Texture2D argument selects Object.Destroy rather than this method, so the texture is
        // freed before its slot is cleared.
        Destroy(textures[id]);
        textures[id] = null;
    }

    bool CanDestroy(int id)
    {
        return textures[id] != null;
    }

    [Tweak(Label = "Unload Unused Assets")]
    void UnloadUnusedAssets()
    {
        StartCoroutine(UnloadUnusedAssetsCR());
    }

    IEnumerator UnloadUnusedAssetsCR()
    {
        yield return Resources.UnloadUnusedAssets();
    }

    [Tweak(Label = "Download PNG From Web", IsEnabled = "CanDownload")]
    private void Download()
    {
        // The texture is stored only when error is null. On failure the slot stays null, so
        // CanDownload allows another attempt.
        var www = new WWW(url);
        System.Action action = () =>
        {
            if (www.error == null)
            {
                textures[PNGFROMWEB] = www.texture;
            }
        };

        StartCoroutine(Coroutines.WaitForCoroutineThenDoAction(this, DownloadCR(www), action));
    }

    private bool CanDownload()
    {
        return textures[PNGFROMWEB] == null;
    }

    private IEnumerator DownloadCR(WWW www)
    {
        yield return www;
    }
}
