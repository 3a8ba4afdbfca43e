/*
 * Pressing T fills an array with 0 to ArrayLength - 1 and copies it into three more arrays. It
 * then filters the first array and logs the first and second arrays as text, along with whether
 * the two texts are equal. Garbage collection is forced twice before each step.
 */
using UnityEngine;

public class ArrayTest : MonoBehaviour {

    public int TestRunsNumber;
    public int ArrayLength;
    public int InsertIndex;

    private int[] first;
    private int[] second;
    private int[] third;
    private int[] control;

    private const bool hasThird = false;

    void Update() {
        if (Input.GetKeyDown(KeyCode.T)) {
            Test();
        }
    }

    public void Test() {
        Initialize();

        System.GC.Collect();
        System.GC.Collect();
        TestExtension();

        System.GC.Collect();
        System.GC.Collect();
        TestUtility();
        
        System.GC.Collect();
        System.GC.Collect();
        TestUtility2();
		
        Debug.Log(first.ToStringFull(", "));
        Debug.Log(second.ToStringFull(", "));
        // With ArrayLength 4, first is now {1, 3} while second is still {0, 1, 2, 3}.
        Debug.Log(first.ToStringFull(", ") == second.ToStringFull(", "));
    }

    void Initialize() {
        first = new int[ArrayLength];

        for (int i = 0; i < first.Length; i++) {
            first[i] = i;
        }

        second = first.ToList().ToArray();
        third = first.ToList().ToArray();
        control = first.ToList().ToArray();
    }

    static System.Predicate<int> f;
	
    void TestExtension() {
        var list = first.ToList();
        // Drops every even value, and first is reassigned to the shorter filtered array, so
        // second, third and control keep the full sequence.
        list.RemoveAll(p => p % 2 == 0);
        first = list.ToArray();
    }

    void TestUtility() {
    }

    void TestUtility2() {
        for (int i = 0; i < TestRunsNumber; ++i) {
        }
    }

}
