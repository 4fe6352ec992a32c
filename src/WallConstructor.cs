/*
 * Resizes a quad wall to width by height, in the editor or at runtime, while keeping one corner
 * fixed: ResizeToLeft and ResizeToBottom choose which horizontal and vertical edges stay put.
 * SetWallParameters rebuilds the vertices, resizes the optional box collider to depth 4, and tiles
 * the texture by u_size and v_size per unit.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WallConstructor : MonoBehaviour {
	public float width;
	public float height;
	public float u_size;
	public float v_size;
	
	/// <summary>
	/// Setting either flag re-reads the anchor corner from the current renderer bounds.
	/// </summary>
	public bool ResizeToLeft {
		get { return this.rtl; }
		set {
			this.rtl = value;
			this.UpdateResizePos();
		}
	}
	
	public bool ResizeToBottom {
		get { return this.ttb; }
		set {
			this.ttb = value;
			this.UpdateResizePos();
		}
	}
	
	private float _collider_depth = 4;
	
	private bool rtl;
	private bool ttb;
	private Vector3 resizePos;
	
	/// <summary>
	/// With rtl the right edge is the anchor, so the wall grows to the left; with ttb the top edge
	/// is kept, so it grows downward.
	/// </summary>
	private void UpdateResizePos() {
		resizePos = new Vector3(rtl ? renderer.bounds.max.x : renderer.bounds.min.x,
		                                       ttb ? renderer.bounds.max.y : renderer.bounds.min.y,
		                                       0);
	}
	
	/// <summary>
	/// Recenters the object so the new bounds touch the anchor; for example, anchor x 0 with a new
	/// width of 4 and rtl false puts the centre at x 2.
	/// </summary>
	private void UpdateMeshPos() {
		transform.position = new Vector3(rtl ? resizePos.x - renderer.bounds.size.x / 2 : resizePos.x + renderer.bounds.size.x / 2,
		                                 ttb ? resizePos.y - renderer.bounds.size.y / 2 : resizePos.y + renderer.bounds.size.y / 2,
		                                  transform.position.z);
	}
	
	private void SetMeshSize(float wdth, float hght) {
		UpdateResizePos();
		float hw = wdth / 2;
		float hh = hght / 2;
		Vector3[] vertices = new Vector3[4];
		vertices[0] = new Vector3(-hw, hh, 0);
		vertices[1] = new Vector3(hw, -hh, 0);
		vertices[2] = new Vector3(-hw, -hh, 0);
		vertices[3] = new Vector3(hw, hh, 0);
		GetComponent<MeshFilter>().mesh.vertices = vertices;
		GetComponent<MeshFilter>().mesh.RecalculateBounds();
		UpdateMeshPos();
	}
	
	private void SetColliderSize(float wdth, float hght) {
		if (GetComponent<BoxCollider>() != null) {
			GetComponent<BoxCollider>().size = new Vector3(wdth, hght, _collider_depth);
		}
	}
	
	/// <summary>
	/// Takes v before u; each vertex gets the UV corner that matches its position, so the texture
	/// repeats v_size times per unit of height.
	/// </summary>
	private void SetUvSize(float v, float u) {
		Vector2[] uvArr = new Vector2[4];
		uvArr[0] = new Vector2(0, v);
		uvArr[1] = new Vector2(u, 0);
		uvArr[2] = new Vector2(0, 0);
		uvArr[3] = new Vector2(u, v);
		GetComponent<MeshFilter>().sharedMesh.uv = uvArr;
	}

    public void SetWallParameters() {
        SetMeshSize(width, height);
		SetColliderSize(width, height);
		SetUvSize(v_size * height, u_size * width);
    }
}
