/*
 * Builds a staircase sized by stairsCount: a quad mesh as tall as the stairs, a box collider with
 * extra vertical padding, texture coordinates scaled by the stair count, and one child box
 * collider per step stacked up from the mesh bottom. SetStairsParameters runs these steps in that
 * order, and the mesh is resized with its bottom edge kept in place.
 */
using UnityEngine;

public class StairsConstructor : MonoBehaviour {
	
	/// <summary>
	/// Each step adds 0.29 in height; for example, 10 stairs give a mesh 2.9 high and a collider
	/// 3.4 high with the 0.5 padding.
	/// </summary>
	private const float STAIR_HEIGHT = 0.29f;
	private const float STAIR_WIDTH = 1f;
	private const float STAIR_DEPTH = 2f;
	private const float VERTICAL_DOUBLE_PADDING = 0.5f;
	
    public int stairsCount;
	public float u_size;
	public float v_size;
    
    private int currentStairsCount;
    private Vector3 resizePos;

	void Start() {
	}
    
    /// <summary>
    /// The step collider's center is raised by half a step so its base sits at the child's
    /// position, and it is pushed back by 1 in z.
    /// </summary>
    private GameObject CreateStair() {
        GameObject newStair = new GameObject("stair");
        BoxCollider col = newStair.AddComponent<BoxCollider>();
        col.center = new Vector3(0, STAIR_HEIGHT / 2, -1);
        col.size = new Vector3(STAIR_WIDTH, STAIR_HEIGHT, STAIR_DEPTH);
        return newStair;
    }
	
	/// <summary>
	/// Records the current bottom edge before the mesh changes, so UpdateMeshPos can recenter the
	/// object above it.
	/// </summary>
	private void UpdateResizePos() {
		resizePos = new Vector3(0, renderer.bounds.min.y, 0);
	}
	
	private void UpdateMeshPos() {
		transform.position = new Vector3(transform.position.x,
		                                  resizePos.y + renderer.bounds.size.y / 2,
		                                  transform.position.z);
	}
	
	private void SetMeshSize(int sC) {
		UpdateResizePos();
		float hw = STAIR_WIDTH / 2;
		float hh = sC * STAIR_HEIGHT / 2;
		Mesh mesh = new Mesh();
		GetComponent<MeshFilter>().mesh = mesh;
		// Quad centred on the origin, one stair width wide and sC steps tall.
		mesh.vertices = new Vector3[] {new Vector3(-hw, hh, 0), new Vector3(hw, -hh, 0), new Vector3(-hw, -hh, 0), new Vector3(hw, hh, 0)};
		mesh.uv = new Vector2[] {new Vector2(0, 0), new Vector2(0, v_size), new Vector2(u_size, v_size), new Vector2(u_size, 0)};
		mesh.triangles = new int[] {0, 1, 2, 1, 0, 3};
        mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		UpdateMeshPos();
	}

	private void SetStairs() {
        // All children are treated as steps: missing ones are created, and surplus ones are
        // destroyed starting from index 0.
        currentStairsCount = transform.childCount;
        if (currentStairsCount != stairsCount) {
            int dif = stairsCount - currentStairsCount;
            if (dif > 0) {
                for (int i = 0; i < dif; ++i) {
                    GameObject newStair = CreateStair();
                    newStair.tag = "stair_item";
                    newStair.transform.parent = transform;
                    newStair.transform.localScale = new Vector3(1, 1, 1);
                }
            } else {
                for (int i = 0; i < -dif; ++i) {
                    DestroyImmediate(transform.GetChild(0).gameObject);
                }
            }
            
            // Restacks every child from the mesh bottom at STAIR_HEIGHT intervals; this runs only
            // when the count has changed.
            int j = 0;
            foreach (Transform childTransform in transform) {
                childTransform.position = new Vector3(gameObject.transform.position.x, gameObject.renderer.bounds.min.y + j * STAIR_HEIGHT, gameObject.transform.position.z);
                ++j;
            }

            currentStairsCount = stairsCount;
        }
	}
	
	private void SetColliderSize(int sC) {
		GetComponent<BoxCollider>().size = new Vector3(1.4f, sC * STAIR_HEIGHT + VERTICAL_DOUBLE_PADDING, STAIR_DEPTH);
	}
	
	private void SetUvSize(float u, float v) {
		Vector2[] uvArr = new Vector2[4];
		uvArr[0] = new Vector2(u, 0);
		uvArr[1] = new Vector2(0, v);
		uvArr[2] = new Vector2(u, v);
		uvArr[3] = new Vector2(0, 0);
		GetComponent<MeshFilter>().sharedMesh.uv = uvArr;
	}
    
    public void SetStairsParameters() {
        SetMeshSize(stairsCount);
		SetColliderSize(stairsCount);
		// The V range grows with the stair count, so the texture keeps tiling as the stairs get
		// taller instead of stretching.
		SetUvSize(u_size * STAIR_WIDTH, v_size * STAIR_HEIGHT * stairsCount);
        SetStairs();
    }
}
