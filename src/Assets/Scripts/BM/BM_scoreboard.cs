/*
 * Writes already-formatted time, score and round strings onto the scoreboard text meshes. Only
 * upScore also reads shared state.
 */
using System;

[Serializable]
public class BM_scoreboard : UnityEngine.MonoBehaviour
{
    public UnityEngine.TextMesh timeTM;
    public UnityEngine.TextMesh scoreP;
    public UnityEngine.TextMesh scoreN;
    public UnityEngine.TextMesh roundP;
    public UnityEngine.TextMesh roundN;
    public UnityEngine.Transform whoTurnT;
    public virtual void upTime(string time)
    {
        this.timeTM.text = time;
    }
    public virtual void upScore(string PS, string NS)
    {
        this.scoreP.text = PS;
        this.scoreN.text = NS;
        // A negative whoGetScore flips whoTurnT along x, so the turn marker points to the other
        // side.
        if (data.badminton.whoGetScore < 0) this.whoTurnT.localScale = new UnityEngine.Vector3(-1f, 1f, 1f); else this.whoTurnT.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
    }
    public virtual void upRound(string PR, string NR)
    {
        this.roundP.text = PR;
        this.roundN.text = NR;
    }
    public virtual void Main()
    {
    }
}
