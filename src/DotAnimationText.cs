using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//allows us to make sure that only text components are used with this script
[RequireComponent(typeof(Text))]
public class DotAnimationText : MonoBehaviour
{
    private Text text;

    //the maximum amount of dots
    public int dots = 3;
    //how quickly the dots update
    public float updateTime = 1.0f;

    private void Awake()
    {
        text = GetComponent<Text>();
    }

    //called when the ui element is enabled
    private void OnEnable()
    {
        StartCoroutine(UpdateCoroutine());
    }

    //called when the ui element is disabled
    private void OnDisable()
    {
        // Stopping here means the next enable starts one fresh loop from no dots instead of
        // running two.
        StopAllCoroutines();
    }

    private IEnumerator UpdateCoroutine()
    {
        int count = 0;
        while (true)
        {
            text.text = string.Empty;

            for (int i = 0; i < count; i++)
            {
                text.text += ".";
            }

            // After each wait the count wraps at dots + 1, so with dots = 3 the label shows 0, 1,
            // 2, 3, then 0 dots again.
            yield return new WaitForSeconds(updateTime);
            //we should be able to just use count++ % dots but this gives us control over the total amount returned
            count = (count + 1) % (dots + 1);
        }
    }
}
