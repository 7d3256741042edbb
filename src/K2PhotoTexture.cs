/*
 * Shows the device camera feed in a RawImage and, on confirm, captures one frame, turns it a
 * quarter turn and passes it to a callback. Start opens and plays the camera. Set must supply the
 * callback before ClickOk, because TakePhoto invokes it without checking it. Both a capture and
 * ButtonBack stop the camera and destroy this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class K2PhotoTexture : MonoBehaviour
{
    public RawImage ri;
    WebCamTexture webCamTexture;

    private System.Action<Texture2D> action;
        // Start is called before the first frame update
    void Start()
    {
        webCamTexture = new WebCamTexture();
        ri.texture = webCamTexture;
        webCamTexture.Play();
    }

    public void Set(System.Action<Texture2D> action) {
        this.action = action;
    }

    public void ButtonBack(){
        webCamTexture.Stop();
        DestroyImmediate(gameObject);
    }

    public void ClickOk(){
        StartCoroutine(TakePhoto());
    }
    IEnumerator TakePhoto()
    {
        // Waits until the current frame has finished rendering before it reads the camera pixels.
        yield return new WaitForEndOfFrame();

        Texture2D photo = new Texture2D(webCamTexture.width, webCamTexture.height);
        photo.SetPixels(webCamTexture.GetPixels());
        Texture2D rotated = RotateImage(photo, -90);
        // The unrotated copy is freed here, and the rotated texture passed to the callback is left
        // to the receiver.
        Destroy(photo);
        photo = rotated;
        photo.Apply();
        webCamTexture.Stop();
        action(photo);
        ButtonBack();
    }

    public static Texture2D RotateImage(Texture2D originTexture, int angle)
        {
        // The result keeps the source width and height, so for a non-square photo any rotated
        // pixels that fall outside that frame stay transparent.
        Texture2D result = new Texture2D(originTexture.width, originTexture.height);
            Color32[] resultPixels = result.GetPixels32(); // get your pixels
            Color32[] originPixels = originTexture.GetPixels32(); // get your pixels
        int resultWidth = originTexture.width;
        int resultHeight = originTexture.height;
        
        int x = 0;
        int y = 0;
            
            Color32[] rotatedPixels = RotateSquare(originPixels, ((float)angle) * Mathf.Deg2Rad, originTexture);
            for (int j = 0; j < resultHeight; ++j)
            {
                for (int i = 0; i < resultWidth; ++i)
                {
                    // With x and y at zero and resultWidth equal to result.width, the offsets
                    // cancel and the index reduces to i + width*j, which makes this a straight
                    // copy.
                    resultPixels[(result.width/2 - resultWidth/2 + x + i) + (result.width * (result.height/2 - resultHeight/2 + y + j))] = rotatedPixels[i + j * resultWidth];
                }
            }
            result.SetPixels32(resultPixels);
            result.Apply();

            return result;
        }

        private static Color32[] RotateSquare(Color32[] arr, double phi, Texture2D originTexture)
        {
            int x;
            int y;

            // For the -90 degree call, this value is -1 and the next one is near zero, which turns
            // the mapping below into a quarter turn about the centre.
            double cosPhi = System.Math.Sin(phi);
            double sinPhi = System.Math.Cos(phi);
            
            // set new array for result
            Color32[] arrReturn = originTexture.GetPixels32(); // get your pixels
            int matrixSize = originTexture.width;
            int matrixHeigth = originTexture.height;

            // get center
            int matrixCenterX = matrixSize / 2;
            int matrixCenterY = matrixHeigth / 2;

            for (y = 0; y < matrixHeigth; ++y)
            {
                for (x = 0; x < matrixSize; ++x)
                {
                    // init by transparent dot
                    arrReturn[y * matrixSize + x] = new Color32(0, 0, 0, 0);

                    // define position
                    // rotate and restore by center
                    int xReal = (int)(sinPhi * (x - matrixCenterX) + cosPhi * (y - matrixCenterY) + matrixCenterX);
                    // Each destination pixel takes its colour from a source position, and the
                    // centre pixel maps to itself. Positions that land outside the texture keep
                    // the transparent value set above.
                    int yReal = (int)(-cosPhi * (x - matrixCenterX) + sinPhi * (y - matrixCenterY) + matrixCenterY);
                    // if position is compare convert to new array
                    if (xReal > -1 && xReal < matrixSize && yReal > -1 && yReal < matrixHeigth)
                    {
                        arrReturn[y * matrixSize + x] = arr[yReal * matrixSize + xReal];
                    }
                }
            }
            return arrReturn;
        }
}
