// Stand-in for the outside reel engine: 5 random reels of 3 rows, paylines 1 to 9, wins paid by a small table.
using System.Collections.Generic;
using UnityEngine;

public enum SlotState
{
    idle,
    spinning,
    snapping,
    playingwins
}

public class SlotWinSpin
{
    public int totalWon;
}

public class SlotWinData
{
    public int lineNumber;
    public int pay;
}

public class Slot : MonoBehaviour
{
    public class Credits
    {
        public int totalCredits;
        public int betPerLine = 1;
        public int linesPlayed = 1;

        public void incLinesPlayed()
        {
            linesPlayed = linesPlayed % 9 + 1;
        }

        public void depositCredits(int amount)
        {
            totalCredits += amount;
        }

        public void setCredits(int amount)
        {
            totalCredits = amount;
        }
    }

    // Would draw the paylines; there is no renderer here.
    public class Lines
    {
        public void displayLine(int line)
        {
        }

        public void displayLines(int count)
        {
        }

        public void hideLines()
        {
        }
    }

    public class Refs
    {
        public Credits credits = new Credits();
        public Lines lines = new Lines();
    }

    public static event System.Action<SlotWinSpin, int> OnAllWinsComputed;

    public static event System.Action<SlotWinData, bool> OnLineWinDisplayed;

    // Pay for 3, 4 and 5 equal symbols from the left, per symbol, times the bet per line.
    private static readonly int[,] pays = { { 1, 2, 5 }, { 2, 4, 10 }, { 3, 6, 15 }, { 4, 8, 20 }, { 5, 10, 25 }, { 10, 20, 50 } };

    // The row (0 top, 1 middle, 2 bottom) each payline takes on the five reels.
    private static readonly int[,] paylines =
    {
        { 1, 1, 1, 1, 1 },
        { 0, 0, 0, 0, 0 },
        { 2, 2, 2, 2, 2 },
        { 0, 1, 2, 1, 0 },
        { 2, 1, 0, 1, 2 },
        { 0, 0, 1, 2, 2 },
        { 2, 2, 1, 0, 0 },
        { 1, 0, 0, 0, 1 },
        { 1, 2, 2, 2, 1 }
    };

    public Refs refs = new Refs();

    public SlotState state;

    private float timer;

    private List<SlotWinData> wins = new List<SlotWinData>();

    private int winsShown;

    public bool spin()
    {
        return spin(true);
    }

    public bool spin(bool chargeCredits)
    {
        if (state != SlotState.idle && state != SlotState.playingwins)
            return false;

        int cost = refs.credits.betPerLine * refs.credits.linesPlayed;

        if (chargeCredits)
        {
            if (refs.credits.totalCredits < cost)
                return false;

            refs.credits.totalCredits -= cost;
        }

        ResetWin();

        state = SlotState.spinning;

        timer = 0;

        return true;
    }

    public void ResetWin()
    {
        if (state != SlotState.playingwins)
            return;

        wins.Clear();

        refs.lines.hideLines();

        state = SlotState.idle;
    }

    private void Update()
    {
        if (state == SlotState.idle)
            return;

        timer += Time.deltaTime;

        if (state == SlotState.spinning && timer >= 1f)
        {
            state = SlotState.snapping;

            timer = 0;
        }
        else if (state == SlotState.snapping && timer >= 0.3f)
        {
            Stop();
        }
        else if (state == SlotState.playingwins && timer >= 1f)
        {
            ShowNextWin();
        }
    }

    private void Stop()
    {
        int[,] reels = new int[5, 3];

        for (int reel = 0; reel < 5; reel++)
        {
            for (int row = 0; row < 3; row++)
            {
                reels[reel, row] = UnityEngine.Random.Range(0, 6);
            }
        }

        SlotWinSpin result = new SlotWinSpin();

        for (int line = 0; line < refs.credits.linesPlayed; line++)
        {
            int symbol = reels[0, paylines[line, 0]];

            int count = 1;

            while (count < 5 && reels[count, paylines[line, count]] == symbol)
            {
                count++;
            }

            if (count >= 3)
            {
                SlotWinData win = new SlotWinData();

                win.lineNumber = line + 1;

                win.pay = pays[symbol, count - 3] * refs.credits.betPerLine;

                wins.Add(win);

                result.totalWon += win.pay;
            }
        }

        refs.credits.depositCredits(result.totalWon);

        state = wins.Count > 0 ? SlotState.playingwins : SlotState.idle;

        winsShown = 0;

        if (OnAllWinsComputed != null)
        {
            OnAllWinsComputed(result, wins.Count);
        }

        // A handler may already have started a new spin or reset the win.
        if (state == SlotState.playingwins)
        {
            ShowNextWin();
        }
    }

    private void ShowNextWin()
    {
        timer = 0;

        SlotWinData win = wins[winsShown % wins.Count];

        bool first = winsShown < wins.Count;

        winsShown++;

        if (OnLineWinDisplayed != null)
        {
            OnLineWinDisplayed(win, first);
        }
    }
}
