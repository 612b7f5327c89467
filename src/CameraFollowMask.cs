/*
 * Draws a flat coloured quad the size of the game world and keeps it centred on the main camera.
 * Awake builds a one-pixel texture of textureColor, a private copy of the material and a quad
 * mesh. LateUpdate then moves the quad to the camera's x and y while keeping its own z.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class CameraFollowMask : MonoBehaviour 
{
    public Material material;
    public Color textureColor;

    GameObject _followCamera;
    Texture2D _maskTexture;
    MeshRenderer _renderer;
    Material _material;

    void Awake() 
    {
        _followCamera = GameObject.FindWithTag("MainCamera");

        //マスク用のテクスチャを生成する
        _maskTexture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
        _maskTexture.SetPixel(0, 0, textureColor);
        _maskTexture.Apply();

        //初期化
        _material = Instantiate(material);
        // The quad is centred on the object's origin, so a world width of 16 gives x from -8 to 8.
        float xSize = StaticValue.worldWidth;
        float ySize = StaticValue.worldHeight;
        float xMin = -xSize/2f;
        float xMax =  xSize/2f;
        float yMin = -ySize/2f;
        float yMax =  ySize/2f;

        //テクスチャ座標に対応する四角形の３次元座標
        Vector3[] vertices = new Vector3[]
        {
            new Vector3(xMin, yMin, 0f),  // 左下
            new Vector3(xMax, yMin, 0f),  // 右下
            new Vector3(xMax, yMax, 0f),  // 右上
            new Vector3(xMin, yMax, 0f)   // 左上
        };
        //テクスチャ座標に対応する四角形の３次元座標４点を、２つの三角形として描画する場合の頂点座標インデックス
        int[] triangles = new int[]
        {
            0, 2, 1,
            2, 0, 3
        };
        //テクスチャ座標
        Vector2[] uv = new Vector2[]
        {
            new Vector2(0, 0),  // 左下
            new Vector2(1, 0),  // 右下
            new Vector2(1, 1),  // 右上
            new Vector2(0, 1)   // 左上
        };

        Mesh mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.triangles = triangles;
        mesh.uv = uv;

        mesh = new Mesh();
        mesh.name = "CameraFollowMask mesh";
        GetComponent<MeshFilter>().mesh = mesh;

        MeshRenderer renderer = GetComponent<MeshRenderer>();
        renderer.receiveShadows = false;
        renderer.sharedMaterial = _material;

        _material.mainTexture = _maskTexture;
        _material.color = textureColor;

        mesh.vertices = vertices;
        mesh.triangles = triangles;
        mesh.uv = uv;

    }


    /// <summary>
    /// LateUpdate runs after every Update, so camera moves made in Update are already applied when
    /// the mask follows.
    /// </summary>
    void LateUpdate(){
        var cameraPosition = _followCamera.transform.position;
        cameraPosition.z = transform.position.z;
        transform.position = cameraPosition;
    }


}
