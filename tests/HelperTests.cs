/*
 * Runs single game components on objects built in the test and checks what one or more engine
 * frames leave behind: merged meshes, a viewport rect, animator bools that get cleared, fades, an
 * orbit, a GUI label and a fade that outlives its scene. Part builds each child that carries a
 * mesh, and Near compares vectors within a small total error.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The components that the engine starts by itself, each run as the engine would.</summary>
public class HelperTests
{
    /// <summary>
    /// SetParent with false keeps the given values as local ones, so the vertices are in the
    /// child's own space and are moved only by its local position and rotation.
    /// </summary>
    static GameObject Part(string name, Transform parent, Vector3 position, Quaternion rotation, string material, params Vector3[] vertices)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        go.transform.localRotation = rotation;
        go.AddComponent<MeshFilter>().mesh = new Mesh { vertices = vertices };
        go.AddComponent<MeshRenderer>().material = new Material { name = material };
        return go;
    }

    [Fact]
    public void ComBineModelMergesTheChildMeshesMovedByTheirTransformsOneMaterialEach()
    {
        Harness.NewStart();
        var model = new GameObject("Model");
        // A sits at x 1, so its vertices (0,0,0) and (1,0,0) become (1,0,0) and (2,0,0) in the
        // model's space.
        GameObject a = Part("A", model.transform, new Vector3(1, 0, 0), Quaternion.identity, "m1", Vector3.zero, new Vector3(1, 0, 0));
        // A 90 degree turn about y maps (0,0,1) to (1,0,0), and adding B's position (0,2,0) gives
        // the third expected vertex (1,2,0).
        Part("B", model.transform, new Vector3(0, 2, 0), Quaternion.Euler(0, 90, 0), "m2", new Vector3(0, 0, 1));
        model.AddComponent<ComBineModel>();
        Engine.Frame();

        Mesh mesh = model.GetComponent<MeshFilter>().mesh;
        Vector3[] expected = { new(1, 0, 0), new(2, 0, 0), new(1, 2, 0) };
        Assert.Equal(3, mesh.vertices.Length);
        for (int i = 0; i < 3; i++) Near(expected[i], mesh.vertices[i]);
        // Two children with one material each give two submeshes, in child order, so the materials
        // are m1 then m2.
        Assert.Equal(2, mesh.subMeshCount);
        Assert.Equal(new[] { "m1", "m2" }, model.GetComponent<MeshRenderer>().sharedMaterials.Select(m => m.name));
        // The merged child is destroyed, and a destroyed object compares equal to null.
        Assert.True(a == null);

        // A model away from the origin with a mesh of its own keeps it, and is not moved twice.
        GameObject moved = Part("Moved", null, new Vector3(0, 0, 5), Quaternion.Euler(0, 90, 0), "m0", new Vector3(0, 1, 0));
        Part("C", moved.transform, new Vector3(1, 0, 0), Quaternion.identity, "m3", Vector3.zero);
        moved.AddComponent<ComBineModel>();
        Engine.Frame();
        Assert.True(moved != null);
        // The model's own vertex stays at (0,1,0) and C's vertex lands at C's local position
        // (1,0,0), so the merged mesh is in the model's local space and the model's offset of 5
        // and its turn are not applied a second time.
        Near(new Vector3(0, 1, 0), moved.GetComponent<MeshFilter>().mesh.vertices[0]);
        Near(new Vector3(1, 0, 0), moved.GetComponent<MeshFilter>().mesh.vertices[1]);
    }

    [Fact]
    public void CombineMeshRenderMergesTheModelOnceTheFloorAndTableMaterialsOfTheOpponentAreSet()
    {
        // The lockNovice0 line makes opponent 2 selectable, and Take(7) stops ToMatch just before
        // it picks opponent 1, so No2_Item2 is clicked instead.
        Harness.NewStart(prefsLines: "PingPong_lockNovice0=1");
        Harness.Run(Harness.ToMatch.Take(7).Concat(new[] { "click No2_Item2", "wait 2" }));

        GameObject model = GameObject.Find("Model");
        Assert.Equal(new[] { "floor2", "table2" }, model.GetComponent<MeshRenderer>().sharedMaterials.Select(m => m.name));
        Assert.Equal(2, model.GetComponent<MeshFilter>().mesh.subMeshCount);
        Assert.Equal(8, model.GetComponent<MeshFilter>().mesh.vertices.Length);
        // The Plane child is merged away, while Init_point_Player, a point the game still looks
        // up, stays.
        Assert.Null(model.transform.Find("Plane"));
        Assert.NotNull(model.transform.Find("Init_point_Player"));

        // Merged again once moved off the origin: the model stays and its new part is not moved twice.
        model.transform.localPosition = new Vector3(0, 0, 1);
        Part("C", model.transform, Vector3.zero, Quaternion.identity, "m3", new Vector3(1, 0, 0));
        CombineMeshRender.instance.CombineMesh();
        Engine.Frame();
        Assert.True(model != null);
        // The new part's vertex is last and reads (1,0,0), not offset by the model's z of 1.
        Near(new Vector3(1, 0, 0), model.GetComponent<MeshFilter>().mesh.vertices[^1]);
    }

    [Fact]
    public void UIViewportGivesTheRectAndSizeOfItsDocumentedExample()
    {
        Harness.NewStart();
        // At 1000x500 with an orthographic size of 250, the source camera maps world x to pixel
        // 500 + x and y to 250 + y.
        Environment.SetEnvironmentVariable("UNITY_SCREEN", "1000x500");
        var source = new GameObject("Source").AddComponent<Camera>();
        source.orthographicSize = 250;
        var topLeft = new GameObject("TopLeft");
        topLeft.transform.localPosition = new Vector3(-400, 150, 0);
        var bottomRight = new GameObject("BottomRight");
        bottomRight.transform.localPosition = new Vector3(100, -150, 0);
        var view = new GameObject("View");
        Camera camera = view.AddComponent<Camera>();
        UIViewport viewport = view.AddComponent<UIViewport>();
        viewport.sourceCamera = source;
        viewport.topLeft = topLeft.transform;
        viewport.bottomRight = bottomRight.transform;
        Engine.Frame();
        // The variable is cleared only after the frame, so the rect was computed on the 1000x500
        // screen.
        Environment.SetEnvironmentVariable("UNITY_SCREEN", null);

        // TopLeft (-400,150) lands at pixel (100,400) and BottomRight (100,-150) at (600,100), so
        // x = 100/1000 = 0.1, y = 100/500 = 0.2, width = 500/1000 = 0.5 and height = 300/500 =
        // 0.6.
        Near(new Vector3(0.1f, 0.2f, 0.5f), new Vector3(camera.rect.x, camera.rect.y, camera.rect.width));
        Near(new Vector3(0.6f, 0.6f, 0), new Vector3(camera.rect.height, camera.orthographicSize, 0));
    }

    [Fact]
    public void ParametersResetClearsTheBoolOfTheStateThatItsAnimatorEnters()
    {
        Harness.NewStart();
        Animator Animator(string name)
        {
            Animator animator = new GameObject(name).AddComponent<Animator>();
            animator.behaviours.Add(new ParametersReset());
            animator.SetBool("MainScene_Show", true);
            animator.SetBool("MainScene_Hide", true);
            animator.Play("ScaleToShow");
            return animator;
        }
        // Both animators enter ScaleToShow with the same bools set, but only the one on
        // Main_Parent has MainScene_Show cleared.
        Animator main = Animator("Main_Parent"), other = Animator("Set_Parent");

        Assert.False(main.GetBool("MainScene_Show"));
        Assert.True(main.GetBool("MainScene_Hide"));
        Assert.True(other.GetBool("MainScene_Show"));
        // Entering ScaleToHide clears MainScene_Hide, the bool of that state.
        main.Play("ScaleToHide");
        Assert.False(main.GetBool("MainScene_Hide"));
    }

    [Fact]
    public void AlphaChangeFadesItsTextureAndHidesItAtZeroAndUIHideSelfHidesItsObject()
    {
        Harness.NewStart();
        var go = new GameObject("Fade");
        UITexture texture = go.AddComponent<UITexture>();
        AlphaChange fade = go.AddComponent<AlphaChange>();
        fade._alpha = 0.5f;
        Engine.Frame();
        // The fade copies _alpha into the UITexture's color, and at zero it deactivates the whole
        // object.
        Assert.Equal(0.5f, texture.color.a);
        Assert.True(go.activeSelf);
        fade._alpha = 0;
        Engine.Frame();
        Assert.False(go.activeSelf);

        var panel = new GameObject("Panel");
        // hide deactivates the object at once, with no frame run.
        panel.AddComponent<UI_hideSelf>().hide();
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void RotateAroundOrbitsTheOriginAtSixDegreesASecond()
    {
        Harness.NewStart();
        var go = new GameObject("Orbit");
        go.transform.localPosition = new Vector3(0, 0, 1);
        go.AddComponent<RotateAround_Script>();
        for (int i = 0; i < 60; i++) Engine.Frame();

        // Starting from (0,0,1), the 60 frames are expected to turn the object 6 degrees about the
        // origin towards negative x, giving (-sin 6°, 0, cos 6°).
        Near(new Vector3((float)Math.Sin(-Math.PI / 30), 0, (float)Math.Cos(Math.PI / 30)), go.transform.position);
    }

    [Fact]
    public void TheTestLabelShowsTheScreenSize()
    {
        Harness.NewStart();
        new GameObject("Test").AddComponent<test>();
        Engine.Frame();
        // At the default 1280x720 screen the label holds the width and height separated by two
        // spaces.
        Assert.Equal(new[] { "label 1280  720" }, GUI.drawn);
    }

    [Fact]
    public void SceneFadeInFadesTheFirstSceneOutlivesItAndFadesTheNextIn()
    {
        Harness.NewStart();
        Engine.RegisterScene("First", () => new GameObject("Fade").AddComponent<SceneFadeIn>());
        Engine.RegisterScene("Next", () => new GameObject("Other"));
        Engine.LoadScene("First");
        Engine.Frame();
        // After one frame of the first scene the fade draws Public/90 at alpha 0.96, and 30 frames
        // later it draws nothing.
        Assert.Equal(new[] { "texture Public/90 alpha 0.96" }, GUI.drawn);
        for (int i = 0; i < 30; i++) Engine.Frame();
        Assert.Empty(GUI.drawn);

        Engine.LoadScene("Next");
        // The fade component from the first scene is still reachable after the load, and reset
        // makes it draw again at the same 0.96 after one frame.
        SceneFadeIn.instance.reset(0.04f);
        Engine.Frame();
        Assert.Equal(new[] { "texture Public/90 alpha 0.96" }, GUI.drawn);
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        Vector3 d = actual - expected;
        // The three absolute differences are summed, so the tolerance of 1e-4 bounds the total
        // error, not each axis.
        Assert.True(Math.Abs(d.x) + Math.Abs(d.y) + Math.Abs(d.z) < 1e-4f, $"expected {expected}, got {actual}");
    }
}
