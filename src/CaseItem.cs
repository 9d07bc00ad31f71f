/*
 * One item in a case-opening strip. Init fills in its picture, name, background colour and id, and
 * OnStop tells the owning OpenCaseScript to award this item if it sits over the stop point.
 */
using UnityEngine;
using UnityEngine.UI;

public class CaseItem : MonoBehaviour {

    [SerializeField] private Image _image;
    [SerializeField] private Text _nameText;
    [SerializeField] private Image _backImage;

    private RectTransform _rectTrns;
    private RectTransform _parentTrns;
    private int _id;
    private OpenCaseScript _openCasePanel;

    private void Awake()
    {
        _rectTrns = GetComponent<RectTransform>();
        _parentTrns = _rectTrns.parent as RectTransform;
    }

    public void Init(int id, Sprite itemImage, string itemName, Color backColor, OpenCaseScript panel)
    {
        _id = id;
        _image.sprite = itemImage;
        _nameText.text = itemName;
        _backImage.color = backColor;
        _openCasePanel = panel;
    }

    public void OnStop()
    {
        // Adds the parent's anchored x to the item's own to get the item's centre, then tests
        // whether the item's span covers x = -2; for example, parent -300, item 250 and width 100
        // give a span from -100 to 0, so this item wins.
        float parentX = _parentTrns.anchoredPosition.x;
        float currX = parentX + _rectTrns.anchoredPosition.x;
        float width = _rectTrns.rect.width;
        float left = currX - width/2;
        float right = currX + width/2;

        if (left <= -2 && right >= -2)
        {
            _openCasePanel.TakeItemBonus(_id);
        }
    }
}
