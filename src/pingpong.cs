/*
 * Fades the assigned sprite in once, raising its alpha from 0 to 1 over three seconds, then clears
 * the flag.
 */
using UnityEngine;
public class pingpong : MonoBehaviour
{
private const float timeItTakesToFade = 3;
private bool isAppearing;
public UISprite  temp;
private float currentTime;
/// <summary>
/// Static, so every instance's Start raises the same flag, and one instance finishing clears it for
/// all.
/// </summary>
public static bool isFading = false;
public float max = 1f;
public float speed = 5f;
private float time = 10f;
private float fadeValue = 1f;
// Use this for initialization
void Start()
{
isFading = true;


}


void Update()
{
if (isFading)
{
currentTime += Time.deltaTime;
if (currentTime <= timeItTakesToFade)
{
// At currentTime 1.5, fadeValue is 1.5/3 = 0.5.
fadeValue = 0 + (currentTime / (timeItTakesToFade));
temp.color = new Color(1, 1, 1, fadeValue);
}
else
{

isFading = false;
StartAppear();
}
}
}

void StartAppear()
{
currentTime = 0;
isAppearing = true;

}

}
