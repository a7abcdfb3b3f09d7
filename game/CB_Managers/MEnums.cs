/*
 * Side values, with ST_NO treated as neutral by towers, plus a building type.
 */
using UnityEngine;

namespace CB_Managers 
{
  namespace MEnum
  {
    public enum SIDE_TYPE
    {
      ST_NO,
      ST_RU,
      ST_UA,
    }

    public enum B_TYPE
    {
      BT_IN_TOWER,
    }
 
  }
}
