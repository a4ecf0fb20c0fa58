/*
 * Holds an inspector-editable integer field of view, default 30, exposed through a read-write
 * property.
 */
using UnityEngine;

public class FitCameraFieldOfView : MonoBehaviour
{

    [SerializeField, Tooltip("The value fit camera field of view")]
    private int field_of_view = 30;

    public int UIFieldOfView { get { return field_of_view; } set { field_of_view = value; } }
}
