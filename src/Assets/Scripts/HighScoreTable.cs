/*
 * Keeps a fixed-size table of integer scores, highest first, where 0 marks an empty slot, and
 * packs it into a byte array and back. TestScore puts a score in the first rank whose score is
 * strictly lower, shifts the ranks below it down one and drops the last; it remembers that rank
 * and score for GetUpdate. A score equal to an existing one goes below it. The byte methods give
 * each rank an equal bit field of the requested length, so writing and reading must use the same
 * length.
 */
using System;

public class HighScoreTable
{
    int[] itsScore;             //0: 빈 자리, 클수록 높은 순위
    Tuple<int, int> itsUpdate;

    public HighScoreTable(int theSize)
    {
        itsScore = new int[theSize];
    }

    public int this[int theRank] { get { return itsScore[theRank]; } }

    public void ClearTable()
    {
        for (int i = 0; i < itsScore.Length; i++) { itsScore[i] = 0; }
    }

    //순위에 들면 끼워넣고 아래는 한 칸씩 밀림
    public bool TestScore(int theScore)
    {
        for (int r = 0; r < itsScore.Length; r++)
        {
            if (itsScore[r] < theScore)
            {
                for (int i = itsScore.Length - 1; r < i; i--)
                {
                    itsScore[i] = itsScore[i - 1];
                }
                itsScore[r] = theScore;
                itsUpdate = new Tuple<int, int>(r, theScore);
                return true;
            }
        }
        return false;
    }

    //(순위, 점수)
    public Tuple<int, int> GetUpdate() { return itsUpdate; }

    public byte[] MakeByteArrey(int theLength)
    {
        byte[] theData = new byte[theLength];
        // Bits per rank: 32 bytes and 8 ranks give 256 / 8 = 32 bits each. Integer division drops
        // any leftover bits.
        int theBits = theLength * 8 / itsScore.Length;

        for (int i = 0; i < itsScore.Length; i++)
        {
            BitArreyUtil.SetInt(theData, i * theBits, theBits, itsScore[i]);
        }
        return theData;
    }

    public void LoadByteArrey(byte[] theData, int theLength)
    {
        int theBits = theLength * 8 / itsScore.Length;

        for (int i = 0; i < itsScore.Length; i++)
        {
            itsScore[i] = BitArreyUtil.GetInt(theData, i * theBits, theBits);
        }
    }
}
