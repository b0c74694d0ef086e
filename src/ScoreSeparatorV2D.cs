/*
 * Shows an integer score with one TextMesh per digit, lowest digit first, and shifts any digit 1
 * along x by its slot's Offset.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ScoreContents
{

    public TextMesh _3DTexts;
    public float Xpos;
    public float Offset;
}

[System.Serializable]
public class ScoreSeparator
{
    public List<ScoreContents> _ScoreContents;

    List<int> _ScoresToShow = null;

    int mnTemp = 0;
    Vector3 mvPosToSet ;

    /// <summary>
    /// Digits come from repeated mod and divide, so 120 puts 0, 2 and 1 in slots 0, 1 and 2. A
    /// score of 0 updates no slot, slots past the digit count keep their old text, and
    /// _ScoreContents needs at least as many entries as there are digits.
    /// </summary>
    public void arangeScore(int mnscore)
    {
        _ScoresToShow = new List<int>();

        while (mnscore != 0)
        {
            mnTemp = mnscore % 10;
            mnscore /= 10;

            _ScoresToShow.Add(mnTemp);
        }

        for (int index = 0; index < _ScoresToShow.Count; index++)
        {
            _ScoreContents[index]._3DTexts.text = string.Empty + _ScoresToShow[index];

            // A 1 is first reset to Xpos and then moved by Offset; other digits are only reset to
            // Xpos.
            if(_ScoresToShow[index] == 1)
            {
            	mvPosToSet.Set(_ScoreContents[index].Xpos,_ScoreContents[index]._3DTexts.transform.localPosition.y, _ScoreContents[index]._3DTexts.transform.localPosition.z);
                _ScoreContents[index]._3DTexts.transform.localPosition = mvPosToSet;
                
                mvPosToSet.Set(_ScoreContents[index]._3DTexts.transform.localPosition.x + _ScoreContents[index].Offset, _ScoreContents[index]._3DTexts.transform.localPosition.y, _ScoreContents[index]._3DTexts.transform.localPosition.z);
                _ScoreContents[index]._3DTexts.transform.localPosition = mvPosToSet;
            }
            else
            {
                mvPosToSet.Set(_ScoreContents[index].Xpos,_ScoreContents[index]._3DTexts.transform.localPosition.y, _ScoreContents[index]._3DTexts.transform.localPosition.z);
                _ScoreContents[index]._3DTexts.transform.localPosition = mvPosToSet;
            }
        }
    }
}
