/*
 * Defines a custom attribute whose constructor takes one string and stores nothing.
 */
using System;

public class HelpURL : Attribute
{
    public HelpURL(string url)
    {

    }
}
