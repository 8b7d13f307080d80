using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An honour on the honour page: the grade and stars reached in a season match.
/// </summary>
public class HornoContainer : MonoBehaviour
{
    public void SetData(uint uMatchID, uint uGradeID, uint uStar, int nIndex)
    {
        transform.Find("Star").GetComponent<Text>().text = uStar.ToString();
    }
}
