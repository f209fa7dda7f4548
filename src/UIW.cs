/*
 * Widget subclass with empty Awake and Start that calls DestroyWidget when it is destroyed.
 */
using DarkTonic.MasterAudio;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;

public class UIW : Widget {

  protected override void Awake() {
  }


  void Start() {
  }

  void OnDestroy() {
    DestroyWidget();
  }
}
