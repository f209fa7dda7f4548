/*
 * Widget subclass with empty Awake and Start that calls DestroyWidget when it is destroyed.
 */
using milaTor.Widget;
using UnityEngine;

public class AT : Widget {
  protected override void Awake() {
  }

  void Start() {
  }

  void OnDestroy() {
    DestroyWidget();
  }
}
