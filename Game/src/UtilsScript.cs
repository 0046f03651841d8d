/*
 * Draws catchCount distinct values from 0..arrayCount-1 in random order, or logs an error and
 * returns null when catchCount is greater than arrayCount.
 */
using UnityEngine;

public class UtilsScript
{
    //輸出一不重複的隨機數陣列
    public static int[] Array_RandomNoRepeatElement(int arrayCount, int catchCount)
    {
        if (catchCount > arrayCount)
        {
            Debug.LogError("The Array count can't less than catchCount.");
            return null;
        }

        int[] catchArray = new int[catchCount];
        int[] temp_Array = new int[arrayCount];
        for (int i = 0; i < arrayCount; i++)
        {
            temp_Array[i] = i;
        }

        int currentNumber = 0;
        int boundarySize = arrayCount;
        int swapValue = 0;
        for (int i = 0; i < catchCount; i++)
        {
            // Each picked value is swapped to the end of the live range and the range shrinks, so
            // it cannot be drawn again. With arrayCount 3, picking index 0 takes 0 and leaves
            // [2,1,0] with a range of 2.
            currentNumber = UnityEngine.Random.Range(0, boundarySize);
            catchArray[i] = temp_Array[currentNumber];

            if (currentNumber != boundarySize - 1)
            {
                swapValue = temp_Array[currentNumber];
                temp_Array[currentNumber] = temp_Array[boundarySize - 1];
                temp_Array[boundarySize - 1] = swapValue;
            }
            boundarySize--;
        }

        return catchArray;
    }

}
