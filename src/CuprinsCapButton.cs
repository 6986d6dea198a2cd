/*
 * When the full game is not owned, tints every child Image of a chapter button gray, except for
 * the buttons named cap1 and intro.
 */
using UnityEngine;
using UnityEngine.UI;
using EduUtils.Interface;

public class CuprinsCapButton : MonoBehaviour
{
	Image[] _capImages;
    public CuprinsCapButton()
        : base()
    {
    }

    public void Start()
    {         
        _capImages = GetComponentsInChildren<Image>();
        if (!MainInterface.ownsGame)
        {
            if (this.gameObject.name != "cap1" && this.name != "intro")
            {
                foreach (Image image in _capImages)
                {
                    image.color = Color.gray;
                }
            }
        }
    }
} 
