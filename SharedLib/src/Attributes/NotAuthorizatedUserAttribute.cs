/*
 * Empty marker attribute; RequestCode entries carry it to tag individual request codes.
 */
using System;

namespace SharedLib.Attributes
{
    public class NotAuthorizatedUserAttribute : Attribute
    {
    }
}
