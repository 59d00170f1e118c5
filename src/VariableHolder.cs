using UnityEngine;

/// Values kept on the scene object tagged "Variables".
public class VariableHolder : MonoBehaviour
{
    public int EnduranceLives;
    public int endurance;
}
