/*
 * Shows one TextData on a TextMeshPro. Run resets the local position, applies the text, colour and
 * size, restarts the timer and enables the object. Each frame the text rises at moveSpeed, and
 * after lifeTime seconds it raises EOnTextDie and disables itself.
 */
using TMPro;
using UnityEngine;

public class TextRunner : MonoBehaviour
{
  public TextMeshPro textMesh;
  [ReadOnly] public TextData textData;

  public float moveSpeed;
  public float lifeTime;

  public delegate void DOnTextDie(TextRunner source);
  public event DOnTextDie EOnTextDie;
  private float timer;

  public void Run(TextData data)
  {
    textData = data;
    transform.localPosition = Vector3.zero;
    textMesh.text = data.text;
    textMesh.color = data.color;
    textMesh.fontSize = data.size;
    timer = 0;
    gameObject.SetActive(true);
  }

  void Update()
  {
    transform.position += Vector3.up * moveSpeed * Time.deltaTime;
    timer += Time.deltaTime;
    if(timer >= lifeTime)
    {
      EOnTextDie(this);
      gameObject.SetActive(false);
    }
  }
}
