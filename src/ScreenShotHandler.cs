using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class ScreenShotHandler : MonoBehaviour
{
    private Camera myCamera;

    public static ScreenShotHandler Instance;
    bool takeSS;
    // Start is called before the first frame update
    void Awake()
    {
        Instance = this;
        myCamera = GetComponent<Camera>();
    }

    /// <summary>
    /// Runs after this camera renders. The flag clears first, so each request saves one PNG,
    /// overwriting CameraSS.png under Application.dataPath.
    /// </summary>
    private void OnPostRender()
    {
        if (takeSS)
        {
            takeSS = false;
            RenderTexture renderTexture = myCamera.targetTexture;
            Texture2D renderResult = new Texture2D(renderTexture.width, renderTexture.height, TextureFormat.ARGB32, false);
            Rect rect = new Rect(0, 0, renderTexture.width, renderTexture.height);
            renderResult.ReadPixels(rect, 0, 0);
            byte[] byteArray = renderResult.EncodeToPNG();
            System.IO.File.WriteAllBytes(Application.dataPath + "/CameraSS.png", byteArray);
            Destroy(renderResult);
            RenderTexture.ReleaseTemporary(renderTexture);
            // The camera draws to the screen again.
            myCamera.targetTexture = null;
        }

    }
    public void TakeScreenShot(int width, int height)
    {
        // The capture happens on the next OnPostRender.
        // A request still waiting for that render gives its texture back before this one replaces it.
        if (takeSS) RenderTexture.ReleaseTemporary(myCamera.targetTexture);
        myCamera.targetTexture = RenderTexture.GetTemporary(width, height, 16);
        takeSS = true;
    }

    public static void TakeSS(int width, int height)
    {
            Instance.TakeScreenShot(width, height);
    }

    void Update()
    {

    }
}
