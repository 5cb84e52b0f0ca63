/*
 * Shows the double or triple boost icon to match the spin wheel prize multiplier, which is read
 * again each time the object is enabled.
 */
using Core.Utils;
using UnityEngine;

public class BoostIconDisplay : MonoBehaviour
{
    const int DOUBLE = 2;
    const int TRIPLE = 3;

    [SerializeField]
    private GameObject m_double;
    [SerializeField]
    private GameObject m_triple;

    void OnEnable()
    {
        ulong multiplier = MonoSingleton<SpinWheelPrizeManager>.Instance.GetMultiplier();

        // Exactly one icon shows for a multiplier of 2 or 3; any other value, such as 0 or 1,
        // hides both.
        switch (multiplier)
        {
            case DOUBLE:
                m_double.SetActive(true);
                m_triple.SetActive(false);
                break;

            case TRIPLE:
                m_double.SetActive(false);
                m_triple.SetActive(true);
                break;

            default:
                m_double.SetActive(false);
                m_triple.SetActive(false);
                break;
        }
    }



}
