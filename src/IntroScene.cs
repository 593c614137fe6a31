/*
 * Plays a timed splash sequence and then loads the scene at build index 1. Start reads the current
 * alpha of both images, then Startscene starts FadeIn, waits 2 seconds, starts FadeOut, waits 2
 * more seconds and loads the next scene. The fades run as separate coroutines that share the alpha
 * fields, and Startscene does not wait for them to finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class IntroScene : MonoBehaviour
{

    public Image image;
    public float alpha;
    public Image imagelogo;
    public float alphalogo;

    public bool isFadeIn = true;
    public float fadeTime = 1f;
    // Start is called before the first frame update
    void Start()
    {
        alpha = image.color.a;
        alphalogo = imagelogo.color.a;
        StartCoroutine(Startscene());
    }

    IEnumerator Startscene()
    {
        StartCoroutine(FadeIn());
        // If both images start at alpha 0 and fadeTime is 1, FadeIn takes about 2 seconds, so
        // FadeOut begins just as the logo reaches full opacity.
        yield return new WaitForSeconds(2f);
        StartCoroutine(FadeOut());
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene(1);
    }

    IEnumerator FadeIn()
    {
        while (alpha < 1.0f)
        {
            // Alpha rises by 1/fadeTime each second. The background loop finishes before the logo
            // loop starts, so the two images fade one after the other.
            alpha += (Time.deltaTime / fadeTime);
            image.color = new Color(image.color.r, image.color.g, image.color.b, alpha);
            yield return null;
        }

        while (alphalogo < 1.0f)
        {
            alphalogo += (Time.deltaTime / fadeTime);
            imagelogo.color = new Color(imagelogo.color.r, imagelogo.color.g, imagelogo.color.b, alphalogo);
            yield return null;
        }
    }
    IEnumerator FadeOut()
    {
        while (alpha > 0.0f)
        {
            alpha -= (Time.deltaTime / fadeTime);
            image.color = new Color(image.color.r, image.color.g, image.color.b, alpha);
            yield return null;
        }

        while (alphalogo > 0.0f)
        {
            alphalogo -= (Time.deltaTime / fadeTime);
            imagelogo.color = new Color(imagelogo.color.r, imagelogo.color.g, imagelogo.color.b, alphalogo);
            yield return null;
        }
    }

}
