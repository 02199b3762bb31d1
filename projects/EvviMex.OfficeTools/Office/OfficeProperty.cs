/*
 * Defines a collection-mode enumeration and a name, value and type record for Office document
 * properties.
 */
using System;
using Microsoft.Office.Core;
using EvviMex.Base;
using EvviMex.Collections;

namespace EvviMex.OfficeTools.Office
{
    public enum OfficePropertiesCollectionMode
    {
        Undefined = 0,
        Transparent = 1,
        TransparentWithLenghCheck = 2,
        Simple = 3,
        Extended = 4,
        CustomDocumentProperties = 5,
        CustomPropertiesVariableString = 6
    };

    /// <summary>
    /// A struct, so assignment copies it; editing a copy's Name or Value leaves the original
    /// untouched.
    /// </summary>
    public struct OfficeProperty
    {
        public string Name;
        public object Value;
        public MsoDocProperties Type;
    }
}
