public static class BitArreyUtil
{
    static readonly byte[] theBitTableP = { 0x1, 0x2, 0x4, 0x8, 0x10, 0x20, 0x40, 0x80 };
    static readonly byte[] theBitTableN = { 0xfe, 0xfd, 0xfb, 0xf7, 0xef, 0xdf, 0xbf, 0x7f };

    // 지정 인덱스의 비트에 값을 쓰는 함수
    public static void SetBit(byte[] theByteArrey, int thePosition, bool theValue)
    {
        int theIndex = thePosition / 8;     //바이트 단위 인덱스 값
        int theBit = thePosition % 8;       //비트 단위 인덱스 값

        if (theIndex < theByteArrey.Length)
        {
            if (theValue)
            {
                theByteArrey[theIndex] |= theBitTableP[theBit];
            }
            else
            {
                theByteArrey[theIndex] &= theBitTableN[theBit];
            }
        }
    }


    // 지정 인덱스의 비트에서 값을 읽어들이는 함수
    public static bool GetBit(byte[] theByteArrey, int thePosition)
    {
        bool theValue = false;
        int theIndex = thePosition / 8;         //바이트 단위 인덱스 값
        int theBit = thePosition % 8;           //비트 단위 인덱스 값

        if (theIndex < theByteArrey.Length)
        {
            theValue = (0 < (theByteArrey[theIndex] & theBitTableP[theBit]));
        }
        return theValue;
    }

    // 인덱스에서 인덱스까지의 크기로 정수값을 기록하는 함수
    // 인덱스는 상위비트 하위비트 순
    public static void SetInt(byte[] theByteArrey, int thePosition, int theLength, int theValue)
    {
        int thePositionOffset = thePosition + theLength - 1;   //theLength만큼 offset (비트 단위임)
        int theTempValue = theValue;

        for (int i = 0; i < theLength; i++)
        {
            SetBit(theByteArrey, (thePositionOffset - i), (0 < (theTempValue % 2)));
            theTempValue /= 2;
        }
    }

    // 인덱스에서 인덱스를 지정한 크기로 정수값을 읽어들이는 함수
    // 인덱스는 상위비트 하위비트 순
    public static int GetInt(byte[] theByteArrey, int thePosition, int theLength)
    {
        int theValue = 0;

        for (int i = 0; i < theLength; i++)
        {
            theValue *= 2;
            if(GetBit(theByteArrey, thePosition + i))
            {
                theValue++;
            }
        }

        return theValue;
    }
}
