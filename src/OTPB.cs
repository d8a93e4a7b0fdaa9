/*
 * An empty component that also runs in the editor and adds no behaviour.
 */
using UnityEngine;

[ExecuteInEditMode]
public class OTPB : MonoBehaviour
{
}
