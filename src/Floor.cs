/*
 * Recolors the floor's sprite once a second with a random choice of red, yellow or blue, recorded
 * in currentColor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Floor : MonoBehaviour
{
    public SelfColor currentColor;

    public enum SelfColor
    {
        Red = 0,
        Yellow,
        Blue
    }

    public SpriteRenderer ima;

    private int currentColorNum;


    void Awake()
    {
        // Fetched in Awake so the renderer is set before Start launches the color loop.
        ima = GetComponent<SpriteRenderer>();

    }

    private void Start()
    {
        StartCoroutine(ChangeColor());
    }

    IEnumerator ChangeColor()
    {
        while (true)
        {
            // Integer Range excludes 3, so only 0, 1 and 2 appear, one per enum value.
            currentColor = (SelfColor) Random.Range(0, 3);
            switch (currentColor)
            {
                
                case SelfColor.Red:
                    ima.color = Color.red;
                    break;
                case SelfColor.Yellow:
                    ima.color = Color.yellow;
                    break;
                case SelfColor.Blue:
                    ima.color = Color.blue;
                    break;
            }
            yield return new WaitForSeconds(1);
        }
    }

    

}
