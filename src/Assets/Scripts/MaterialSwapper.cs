/*
 * Colours the 27 small boards to match Placer's state. swap paints won boards red or blue after a
 * claim. visibilityToggle runs in Awake and from Placer's Update; it resets unwon boards to the
 * default material and highlights the selected board. boards3d uses the same [depth, column, row]
 * indices as Placer.boardsWon.
 */
using UnityEngine;

public class MaterialSwapper : MonoBehaviour
{
    /// <summary>
    /// Expects 27 board objects in flattened index order; Awake maps them into boards3d.
    /// </summary>
    [SerializeField] GameObject[] boards1d;
    private GameObject[,,] boards3d = new GameObject[3, 3, 3];
    [SerializeField] Material redMat;
    [SerializeField] Material blueMat;
    [SerializeField] Material defaultMat;
    [SerializeField] Material selectedMat;
    Placer placer;
    private void Awake()
    {
        placer = GameObject.FindGameObjectWithTag("Selector").GetComponent<Placer>();

        for (int i = 0; i < 27; i++)
        {
            // Splits index i into row = i%3, column = (i/3)%3 and depth = i/9; e.g. 14 gives row
            // 2, column 1, depth 1.
            int row = i % 3;
            int col = Mathf.FloorToInt((i / 3)) % 3;
            int dep = Mathf.FloorToInt((i / 9)) % 3;
            boards3d[dep, col, row] = boards1d[i];
        }

        visibilityToggle();
    }

    public void swap()
    {
        // Only boards marked 1 or 2 change; unwon boards keep the material visibilityToggle last
        // set.
        for (int d = 0; d < 3; d++)
            for (int c = 0; c < 3; c++)
                for (int r = 0; r < 3; r++)
                {
                    if (placer.boardsWon[d, c, r] == 1)
                    {
                        var meshRenderers = boards3d[d, c, r].GetComponentsInChildren<MeshRenderer>();
                        for (int k = 0; k < meshRenderers.Length; k++)
                            meshRenderers[k].material = redMat;
                    }
                    if (placer.boardsWon[d, c, r] == 2)
                    {
                        var meshRenderers = boards3d[d, c, r].GetComponentsInChildren<MeshRenderer>();
                        for (int k = 0; k < meshRenderers.Length; k++)
                            meshRenderers[k].material = blueMat;
                    }
                }
    }

    public void visibilityToggle()
    {
        int placerIndex = placer.boardIndex;

        for (int d = 0; d < 3; d++)
            for (int c = 0; c < 3; c++)
                for (int r = 0; r < 3; r++)
                {
                    // Resetting unwon boards first removes the highlight from the previously
                    // selected board; won boards keep swap's colours.
                    if (placer.boardsWon[d, c, r] == 0)
                    {
                        var meshRenderers = boards3d[d, c, r].GetComponentsInChildren<MeshRenderer>();
                        for (int k = 0; k < meshRenderers.Length; k++)
                            meshRenderers[k].material = defaultMat;
                    }
                }

        int row = placerIndex % 3;
        int col = Mathf.FloorToInt((placerIndex / 3)) % 3;
        int dep = Mathf.FloorToInt((placerIndex / 9)) % 3;
        if (placer.boardsWon[dep, col, row] == 0)
        {
            // Through the Awake mapping, boards1d[placerIndex] is the same object as boards3d[dep,
            // col, row].
            var meshRenderers = boards1d[placerIndex].GetComponentsInChildren<MeshRenderer>();
            for (int k = 0; k < meshRenderers.Length; k++)
                meshRenderers[k].material = selectedMat;
        }
    }
}
