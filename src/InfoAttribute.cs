/*
 * Describes a class for the people who use it: description says what it is and how to call it
 * (each popup gives its PopupManager.Generate chain). Nothing reads it at run time.
 */
using System;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public class InfoAttribute : Attribute
{
	public string description;
}
