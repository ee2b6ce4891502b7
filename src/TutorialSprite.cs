/*
 * A tutorial panel element that switches its sprite, text and collider together and latches a
 * press. A press can come from OnMouseDown, OnClick, or a "close-tutorial" message while the
 * sprite is shown. OnPressed consumes the press once. Text assigned through contents is
 * word-wrapped.
 */
using UnityEngine;
using System.Text;
using System.Collections;

public class TutorialSprite : MonoBehaviour
{
  private const int lineLength = 33;

  private SpriteRenderer rend;
  private TextMesh text;
  private MeshRenderer textRend;

  private bool pressed;

  private string WrapText(string raw)
  {
    // Existing line breaks act only as word separators, so they are replaced by the wrap. Repeated
    // separators produce empty pieces, which add extra spaces.
    string[] pieces = raw.Split(new char[] {' ', '\n'});
    StringBuilder sb = new StringBuilder();
    int curLength = 0;
    foreach (string s in pieces)
    {
      int l = s.Length;
      // Only word lengths are counted, not spaces. For example, words of 10 and 24 characters give
      // 10 + 24 = 34 ≥ 33, so the second word starts a new line. A single word of 33 or more
      // characters gets a leading break. Every word, including the last, is followed by a space.
      if (curLength + l >= lineLength)
      {
        sb.Append('\n');
        curLength = 0;
      }
      sb.Append(s);
      sb.Append(' ');
      curLength += l;
    }
    return sb.ToString();
  }

  public string contents
  {
    get
    {
      if (text == null)
      {
        return null;
      }
      return text.text;
    }
    // If there is no TextMesh child the value is dropped, and the getter returns the wrapped text,
    // not the raw value.
    set
    {
      if (text != null)
      {
        text.text = WrapText(value);
      }
    }
  }

  public Sprite sprite
  {
    get { return rend.sprite; }
    set { rend.sprite = value; }
  }

  // Use this for initialization
  private void Start()
  {
    rend = GetComponent<SpriteRenderer>();
    text = GetComponentInChildren<TextMesh>();
    textRend = GetComponentInChildren<MeshRenderer>();
	  
	  // The handler reads rend, so it depends on this Start having run before the message arrives.
	  MessagePasser.subscribe("close-tutorial", onbackbutton);
  }

  private void OnMouseDown()
  {
    pressed = true;
  }
	public void onbackbutton(string message, System.Collections.Hashtable messageArgs) {
		Debug.Log ("tutorial press continue");
		// A close message counts as a press only while this sprite is visible.
		if (rend.enabled) {
		pressed = true; Debug.Log ("tutorial press continue enabled"); }
	}

  public void Show()
  {
    rend.enabled = true;
    if (textRend != null)
    {
      textRend.enabled = true;
    }
    if (collider != null)
    {
      collider.enabled = true;
    }
  }

  public void Hide()
  {
    rend.enabled = false;
    if (textRend != null)
    {
      textRend.enabled = false;
    }
    if (collider != null)
    {
      collider.enabled = false;
    }
  }

  private void OnClick()
  {
    pressed = true;
  }

  /// <summary>
  /// Returns true once per latched press and resets the flag, so a polling loop sees each press
  /// exactly once.
  /// </summary>
  public bool OnPressed()
  {
    if (pressed)
    {
      pressed = false;
      return true;
    }
    return false;
  }
}
