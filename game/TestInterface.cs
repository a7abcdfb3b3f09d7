/*
 * MowerInterface logs a message from DoItNowInterface. InspectorInterfaceWork calls it once at
 * Start through a reference assigned in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class MowerInterface : MonoBehaviour, ITestInterface
{

  public void DoItNowInterface()
  {
    Debug.Log("TEST INTERFACE");
  }
}

[System.Serializable]
public class InspectorInterfaceWork : MonoBehaviour
{

  [SerializeField]
  MowerInterface test_interface_object;

  public int index = 0;

  void Start()
  {    
    test_interface_object.DoItNowInterface();

  }
  void Update()
  {

  }
}
