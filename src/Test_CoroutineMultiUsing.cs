/*
 * Test component that runs several coroutines at once. Start launches two fixed two-second waits
 * with a log between them, and each AddCoroutine call launches five frame-stepping coroutines that
 * all carry that call's number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Test_CoroutineMultiUsing : MonoBehaviour
{
    private int count;

    public void AddCoroutine()
    {
        // All five coroutines started by one call log the same number; the second call, for
        // example, logs number 2 five times.
        count += 1;

        for (int i = 0; i < 5; i++)
        {
            StartCoroutine(run(count));
        }
    }

    void Start()
    {
        StartCoroutine(run1(1));

        // Logged before either coroutine finishes, because StartCoroutine returns at the
        // coroutine's first yield.
        Debug.Log("Deneme");

        StartCoroutine(run1(2));
    }

    IEnumerator run(int no)
    {
        float timer = 0;
        float esik = 2;
        Debug.Log("Basladı düzgün kullanım no: " + no);

        while (true)
        {
            // Each pass waits about one frame and adds the time that passed, so the loop ends after
            // roughly esik (2) seconds.
            float before = Time.time;
            yield return new WaitForSeconds(Time.deltaTime);
            timer += Time.time - before;
            if(timer >= esik)  break;
        }

        Debug.Log("Bitti düzgün kullanım no: " + no);
    }

    IEnumerator run1(int no)
    {
        Debug.Log("Basladı no: " + no);
        yield return new WaitForSeconds(2);
        Debug.Log("Bitti no: " + no);
    }
}
