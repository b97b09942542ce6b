using UnityEngine;
public class NewVersionWindowController : MonoBehaviour { }
