using UnityEngine;
public class GuideWindowController : MonoBehaviour { }
