/*
 * Slides a label up and fades it in while the pointer is over or the element is selected, and back
 * on exit or deselect. The handlers only set the target posY to 1 or 0, and Update eases truePosY
 * toward it and derives position and color from that.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// DESC=This class uses the EventSystem interfaces to enable special mouse functionalities onto UI text objects.
public class MouseOverText : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
{

    public RectTransform text;
    public GameObject named;

    private Text txt;
    private float posY;
    private float truePosY;

    void Start()
    {
        text.localPosition = Vector3.zero;

        txt = text.GetComponent<Text>();
        txt.color = Color.clear;

      
    }

    void Update()
    {

        // At 10 per second, one frame at 60 fps closes about a sixth of the gap.
        truePosY = Mathf.Lerp(truePosY, posY, 10.0f*Time.deltaTime);
        text.localPosition = new Vector3(0, truePosY * 100, 0);
        txt.color = Color.Lerp(Color.clear, Color.white, truePosY);

        named.SetActive(posY != 0);

    }

    public void OnPointerEnter(PointerEventData e)
    {
        posY = 1.0f;
    }

    public void OnPointerExit(PointerEventData e)
    {
        posY = 0;
    }

    public void OnSelect(BaseEventData e)
    {
        posY = 1.0f;
    }

    public void OnDeselect(BaseEventData e)
    {
        posY = 0;
    }
}
