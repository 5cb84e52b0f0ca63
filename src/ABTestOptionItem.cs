/*
 * A selectable UI row that shows a code string, reports that code through a callback when chosen,
 * and turns its background green, or white when deselected. Initialise must run before OnSelected,
 * or the callback is still null.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ABTestOptionItem : MonoBehaviour
{
    [SerializeField] private Image m_background = null;
    [SerializeField] private Text m_text = null;

    private string m_code = null;

    private Action<string> m_selectedAction;
    
    public void Initialise(string code, Action<string> selectedAction)
    {
        m_code = code;
        m_selectedAction = selectedAction;
        
        m_text.text = m_code;
    }

    public void OnSelected()
    {
        m_selectedAction(this.m_code);
        Select();
    }

    public void Deselect()
    {
        m_background.color = Color.white;
    }

    public void Select()
    {
        m_background.color = Color.green;
    }
}
