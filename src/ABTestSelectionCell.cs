/*
 * Holds inspector references to an option prefab, a test-name label and an option root.
 */
using UnityEngine;
using UnityEngine.UI;

public class ABTestSelectionCell : MonoBehaviour
{
    [SerializeField] private GameObject m_prefabOption;

    [SerializeField] private Text m_testName;

    [SerializeField] private Transform m_optionItemRoot;
}
