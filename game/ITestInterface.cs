/*
 * Declares one no-argument action for implementers to perform on demand.
 */
using UnityEngine;


public interface ITestInterface
{
  void DoItNowInterface();
}
