/*
 * Pairs a callback with a float time remaining; both properties have public setters, so either can
 * be changed after construction.
 */
using System;

namespace SharedLib {
  public class ActionByTime {
    public ActionByTime(Action _action, float _timeleft) {
      Action = _action;
      TimeLeft = _timeleft;
    }
    public Action Action { get; set; }
    public float TimeLeft { get; set; }

  }
}
