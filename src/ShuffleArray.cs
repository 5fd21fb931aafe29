/*
 * Shuffles an object array in place with a Fisher–Yates pass and returns that same array. Each
 * call seeds a new System.Random.
 */
using UnityEngine;

class ShuffleArray {
    object[] arrObj;

    public ShuffleArray SetArrObj(object[] arrObj) {
        this.arrObj = arrObj;
        return this;
    }

    public object[] GetArrObj() {
        return this.arrObj;
    }

    public object[] SetShuffle() {
        return ArrayShuffle(arrObj);
    }

    object[] ArrayShuffle(object[] arrObj) {
        int len = arrObj.Length;
        int r;
        object tmp;
        System.Random rnd = new System.Random();
        for (int i = 0; i < len; i++) {
            // r falls in [i, len-1], e.g. len 5 and i 2 give 2..4.
            r = rnd.Next(len - i) + i;
            tmp = arrObj[i];
            arrObj[i] = arrObj[r];
            arrObj[r] = tmp;
        }
        return arrObj;
    }
}
