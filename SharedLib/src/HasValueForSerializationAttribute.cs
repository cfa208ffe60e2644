/*
 * Declares an empty marker attribute; without AttributeUsage it can be applied once to any kind of
 * target.
 */
using System;

namespace SharedLib {

  public class HasValueForSerializationAttribute : Attribute {
    public HasValueForSerializationAttribute() {
    }
  }

}
