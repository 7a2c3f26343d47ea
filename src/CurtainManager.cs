/*
 * Plays a one-shot curtain transition on the image tagged "Curtain". Its fill rises to full in
 * about a second, holds for about a second, then drains over about a second and a half. After that
 * this component removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurtainManager : MonoBehaviour
{
    Image m_image;

    bool isSetOne = true;
    bool isSetZero;
    float Timer;

    private void Awake()
    {
        m_image = GameObject.FindGameObjectWithTag("Curtain").GetComponent<Image>();
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isSetOne)
        {
            m_image.fillAmount += Time.deltaTime;
        }
        // Image clamps fillAmount to 0..1, which is why the exact checks against 1 and 0 become
        // true once the value saturates.
        if (m_image.fillAmount == 1)
        {
            isSetOne = false;
            isSetZero = true;
            // Timer advances only while the fill stays at 1, measuring the hold before draining
            // starts.
            Timer += Time.deltaTime;
        }

        if (isSetZero && Timer > 1)
        {
            m_image.fillAmount -= Time.deltaTime * (2f / 3f);
        }

        if (isSetZero && m_image.fillAmount == 0 && Timer > 1)
        {
            // Only this component is destroyed; the image keeps its final empty fill.
            Destroy(this);
        }
    }
}
