/*
 * Records the outcome of a finished badminton match in the shared data.badminton tallies and shows
 * them on text meshes. upReport updates the win count, the match count and the running GD average,
 * saves through GameData.save, and then calls setAll. setAll also shows the player's money, the
 * name and the last round's time, points and GD.
 */
using System;

[Serializable]
public class BM_report : UnityEngine.MonoBehaviour
{
    public UnityEngine.TextMesh money;
    public UnityEngine.TextMesh useName;
    public UnityEngine.TextMesh pointLS;
    public UnityEngine.TextMesh timeLS;
    public UnityEngine.TextMesh GPLS;
    public UnityEngine.TextMesh winS;
    public UnityEngine.TextMesh matchS;
    public UnityEngine.TextMesh winningS;
    public UnityEngine.TextMesh GDS;
    public virtual void upReport()
    {
        if (data.badminton.roundP > data.badminton.roundN) data.badminton.win = data.badminton.win + 1;
        data.badminton.match = data.badminton.match + 1;
        // match must already be incremented so that (n-1) is the number of earlier matches; for
        // example, old GDS 4, match now 3 and GD 10 give (4*2+10)/3 = 6.
        data.badminton.GDS = (data.badminton.GDS * (data.badminton.match - 1f) + data.badminton.GD) / data.badminton.match;
        GameData.save();
        this.setAll();
    }
    public virtual void setAll()
    {
        this.money.text = data.player.money.ToString("F0");
        // Names longer than 12 characters are cut to their first 12 and followed by "...".
        this.useName.text = data.Game.SysName.Length <= 12 ? data.Game.SysName : data.Game.SysName.Substring(0, 12) + "...";
        int min = (int)(data.badminton.roundTime / 60);
        // A roundTime of 125 seconds gives min 2 and sec 5, shown as "02:05".
        int sec = (int)(data.badminton.roundTime - (min * 60));
        this.timeLS.text = (min >= 10 ? min.ToString() : "0" + min) + ":" + (sec >= 10 ? sec.ToString() : "0" + sec);
        this.pointLS.text = data.badminton.roundP + ":" + data.badminton.roundN;
        this.GPLS.text = data.badminton.GD.ToString();
        this.winS.text = data.badminton.win.ToString();
        this.matchS.text = data.badminton.match.ToString();
        this.winningS.text = (100f * data.badminton.win / data.badminton.match).ToString("F0") + "%";
        this.GDS.text = data.badminton.GDS.ToString("F0");
    }
    public virtual void Main()
    {
    }
}
