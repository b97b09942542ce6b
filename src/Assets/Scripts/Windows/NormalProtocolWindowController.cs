using UnityEngine;
public class NormalProtocolWindowController : MonoBehaviour { }
