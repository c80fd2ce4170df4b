// A stand-in of the SSAO image effect of Unity's standard assets: it draws nothing.
using UnityEngine;

public class SSAOEffect : MonoBehaviour
{
}
