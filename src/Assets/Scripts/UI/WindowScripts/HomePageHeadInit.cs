using UnityEngine;
public class HomePageHeadInit : MonoBehaviour { }
