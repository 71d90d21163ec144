/*
 * When _Debug is on, prints the text in the editor; on device it writes the text to a label,
 * either replacing it or appending it on a new line.
 */
using UnityEngine;



public class DebugMgr : SingleTon<DebugMgr>
{
  public bool     _Debug;
  public UILabel  _Label;



  public void SetText(string Text, bool _Reset)
  {
    if (_Debug)
    {
      if (Application.isEditor)
      {
        print(Text);
      }
      else
      {
        if (_Reset)
        {
          _Label.text = Text;
        }
        else
        {
          _Label.text += "\n";
          _Label.text += Text;
        }
      }
    }
  }
}
