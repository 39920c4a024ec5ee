using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A damage number that pops up over a fighter and goes after lifeTime seconds.
/// </summary>
public class FloatingText : MonoBehaviour
{
    public Text damageText;
    public float lifeTime = 1f;

    void Start()
    {
        Destroy(gameObject, lifeTime);
    }

    public void SetText(float damage)
    {
        damageText.text = Mathf.RoundToInt(damage).ToString();
    }
}
