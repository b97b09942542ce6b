using UnityEngine;
public class GameWindowController : MonoBehaviour { }
