/*
 * Shows one of seven sprites, assigned in the Inspector, on this object's Image component. It
 * starts on the third sprite and changes when setBackground is called with a number.
 */
using UnityEngine;
using UnityEngine.UI;

public class background : MonoBehaviour
{

    //variable qui détermine quelle image est sélectionnée
    private Image myimage;


    public Sprite background1;
    public Sprite background2;
    public Sprite background3;
    public Sprite background4;
    public Sprite background5;
    public Sprite background6;
    public Sprite background7;

    void Start()
    {
        // setBackground writes through this cached Image, so it relies on Start having run first.
        myimage = GetComponent<Image>();
        //on met la troisième image dans le slot
        myimage.sprite = background3;
    }

    // Update is called once per frame
    void Update(){

    }

    public void setBackground(int selectedBackground){
        // Values 1 to 7 pick the matching sprite. Any other value, such as 0 or 8, shows
        // background1 rather than keeping the current sprite.
        switch(selectedBackground){
            case 1:
                myimage.sprite = background1;
                break;
            case 2:
                myimage.sprite = background2;
                break;
            case 3:
                myimage.sprite = background3;
                break;
            case 4:
                myimage.sprite = background4;
                break;
            case 5:
                myimage.sprite = background5;
                break;
            case 6:
                myimage.sprite = background6;
                break;
            case 7:
                myimage.sprite = background7;
                break;
            default:
                myimage.sprite = background1;
                break;
        }
    }
}
