/*
 * Bundles a request code, its parameters, a callback delegate and the expected result type into
 * one value.
 */
using System;
using SharedLib;
using Photon;

public struct UserRequest
{
    public RequestCode code;
    public object[] parameters;
    public Delegate callback;
    public Type resultType;

    public UserRequest(RequestCode requestCode, Delegate callback, Type resultType, object[] param)
    {
        this.code = requestCode;
        this.parameters = param;
        this.callback = callback;
        this.resultType = resultType;
    }
}
