/*
 * Marks a data table's property so the table editor shows it. It carries no data and changes
 * nothing at run time.
 */
using System;

[AttributeUsage(AttributeTargets.Property)]
public class ExposePropertyAttribute : Attribute
{
}
