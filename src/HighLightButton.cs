/*
 * Keeps one button in a group visibly selected: settingOption resets every button in settingBnt to
 * the unpressed sprite and color, then gives the clicked button the pressed look.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighLightButton : MonoBehaviour {
    public Color Unpress;
    public Color Press;
    public Button[] settingBnt;
    public Sprite PressBtnImg;
    public Sprite ButtonImg;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void settingOption(Button current)
    {
        for (int i = 0; i < settingBnt.Length; i++)
        {
            settingBnt[i].image.sprite = ButtonImg;
            settingBnt[i].image.color = Unpress;
        }
        // Styled after the loop, so the pressed look wins even when current is in settingBnt.
        current.image.sprite = PressBtnImg;
        current.image.color = Press;
    }
}
