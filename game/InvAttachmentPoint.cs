using UnityEngine;

/// <summary>
/// Example script showing how custom equipment attachment points can be made.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to the attachment point.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Attaching the same prefab again does nothing and returns the existing child.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			if (mChild != null)
			{
				// Delete the current attachment
				Destroy(mChild);
			}

			// A null prefab only destroys the current attachment and creates nothing.
			if (mPrefab != null)
			{
				Transform t = transform;

				// Instantiate the new prefab at the desired position and location
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;

				// Set the child's transform values
				Transform ct = mChild.transform;
				// After reparenting, the local transform is reset so the attachment sits at the
				// point's origin with unit scale, whatever the parent's scale.
				ct.parent = t;
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
