/*
 * On Awake, sets the attached CanvasScaler's width/height match from the long-to-short screen side
 * ratio, so portrait and landscape give the same result.
 */
using UnityEngine;

namespace Ralneto
{
    public class CanvasScaleHandler : MonoBehaviour
    {
        void Awake()
        {
            float aspectRatio = 0;

            if (Screen.height > Screen.width)
            {
                aspectRatio = (float)Screen.height / Screen.width;
            }

            else
            {
                aspectRatio = (float)Screen.width / Screen.height;
            }
           
            // For example, 1600x1200 gives 1.33, so the canvas matches height fully, while
            // 1920x1080 gives 1.78, so width and height are weighted equally.
            if (aspectRatio < 1.75f)
            {
                GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight = 1;
            }

            else
            {
                GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight = 0.5f;
            }
        }
    }
}
