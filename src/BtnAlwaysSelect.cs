/*
 * Makes a button show its selected look on demand, regardless of its own interaction state.
 * AlwaysSelect applies the selected color, sprite or animation trigger that matches the button's
 * transition mode. OnEnable puts the normal look back.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * <summary>按鈕永遠恆定某一選項（不會跟著按鈕的反應）</summary>
 * */
[RequireComponent(typeof(Button))]
public class BtnAlwaysSelect : MyMonoBehaviour {
    Button button;
    public Sprite normalSprite;

    void Awake()
    {
        button = CachedGameObject().GetComponent<Button>();
        // Overwrites any inspector value with the sprite the image has at startup, which OnEnable
        // restores in sprite-swap mode.
        normalSprite = button.image.sprite;
    }

    public void AlwaysSelect()
    {
        // With transition None, neither this method nor OnEnable changes anything.
        if (button.transition == Selectable.Transition.ColorTint)
        {
            button.image.color = button.colors.selectedColor;
        }
        else if (button.transition == Selectable.Transition.SpriteSwap)
        {
            button.image.sprite = button.spriteState.selectedSprite;
        }
        else if (button.transition == Selectable.Transition.Animation)
        {
            button.animator.SetTrigger(button.animationTriggers.selectedTrigger);
        }
    }

    protected void OnEnable()
    {
        if (button.transition == Selectable.Transition.ColorTint)
        {
            button.image.color = button.colors.normalColor;
        }
        else if (button.transition == Selectable.Transition.SpriteSwap)
        {
            button.image.sprite = normalSprite;
        }
        else if (button.transition == Selectable.Transition.Animation)
        {
            button.animator.SetTrigger(button.animationTriggers.normalTrigger);
        }
    }
}
