/*
 * Static helpers that edit the VBA project of a late-bound Office document passed as dynamic: they
 * create a standard module, append macro text to it, test for a procedure, and delete a procedure
 * or a whole module. Each call looks the module up by name through doc.VBProject.VBComponents, and
 * nothing is cached between calls. AddMacro fails when the named module does not exist, so a new
 * module has to be created with AddModule first. The delete methods and MacroExists swallow
 * errors, while the add methods rethrow them wrapped.
 */
using System;
using System.Collections.Generic;
using Microsoft.Vbe;
using Microsoft.Vbe.Interop;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace EvviMex.OfficeTools.Office
{
    public class MSVBA
    {
        #region Methods (5)

        // Public Methods (5) 

        public static void AddMacro(dynamic doc, string moduleName, string macroText)
        {
            int line = 0;

            try
            {
                line = doc.VBProject.VBComponents.Item(moduleName).CodeModule.CountOfLines + 1;
                doc.VBProject.VBComponents.Item(moduleName).CodeModule.InsertLines(line, macroText);
            }
            catch (Exception ex)
            {
                if (ex is System.Runtime.InteropServices.COMException)
                {
                    // Only this one COM error code gets the longer German message; any other COM
                    // error is rewrapped with its own message and kept as the inner exception.
                    if ((ex as System.Runtime.InteropServices.COMException).ErrorCode==-2146827284)
                    {
                        throw new Exception("Das Makro kann nicht erstellt werden, da die Sicherheitsstufe zu hoch eingestellt ist. Bitte unter Extras / Makro / Sicherheit... im Register [Vertrauenswürde Herausgeber] die CheckBox Zugriff auf Visual Basic Projekt vertrauen aktivieren.", ex);
                    }
                    else
                    {
                        throw new Exception(ex.Message, ex);
                    }
                }
                else
                {
                    throw ex;
                }
            }

        }

        public static void DeleteMacro(dynamic doc, string moduleName, string procFuncName)
        {
            int line = 0;
            int count = 0;
            try
            {
                CodeModule vbCm;
                vbCm = (CodeModule)doc.VBProject.VBComponents.Item(moduleName).CodeModule;

                // Start line and line count are both read for the same procedure kind, so
                // DeleteLines removes exactly that span.
                line = vbCm.get_ProcStartLine(procFuncName, vbext_ProcKind.vbext_pk_Proc);
                count = vbCm.get_ProcCountLines(procFuncName, vbext_ProcKind.vbext_pk_Proc);

                // Nothing is deleted when the line count is zero.
                if (count>0)
	            {
                    vbCm.DeleteLines(line, count);		 
	            }
            }
            catch
            {
            }
        }

        public static bool MacroExists(dynamic doc, string moduleName, string procFuncName)
        {
            try
            {
                VBProject vbProject = doc.VBProject;
                // A missing module or procedure throws instead of returning, and the catch turns
                // that into false.
                return vbProject.VBComponents.Item(moduleName).CodeModule.get_ProcBodyLine(procFuncName, vbext_ProcKind.vbext_pk_Proc) > 0;
            }
            catch
            {
                return false;
            }
        }

        public static void AddModule(dynamic doc, string moduleName)
        {
            string name = string.Empty;
            VBProject vbProject = doc.VBProject;
            VBComponent NewModule = null;

            try
            {
                // Item throws for an unknown module name, which leaves name empty; the empty name
                // is what triggers creating the module below.
                name = vbProject.VBComponents.Item(moduleName).Name;
            }
            catch
            { }

            // An existing module with this name leaves the project unchanged, so calling AddModule
            // twice does not create a duplicate.
            if (name==string.Empty)
            {
                try
                {
                    NewModule = vbProject.VBComponents.Add(vbext_ComponentType.vbext_ct_StdModule);
                    NewModule.Name = moduleName;
                }
                catch(Exception ex) 
                {
                    // The error handling matches AddMacro, except that non-COM exceptions are also
                    // wrapped.
                    if (ex is System.Runtime.InteropServices.COMException)
                    {
                        if ((ex as System.Runtime.InteropServices.COMException).ErrorCode == -2146827284)
                        {
                            throw new Exception("Das Makro kann nicht erstellt werden, da die Sicherheitsstufe zu hoch eingestellt ist. Bitte unter Extras / Makro / Sicherheit... im Register [Vertrauenswürde Herausgeber] die CheckBox Zugriff auf Visual Basic Projekt vertrauen aktivieren.", ex);
                        }
                        else
                        {
                            throw new Exception(ex.Message, ex);
                        }
                    }
                    else
                    {
                        throw new Exception(ex.Message, ex);
                    }

                }
            }
        }

        public static void DeleteModule(dynamic doc, string moduleName)
        {
            try
            {
                VBProject vbProject = doc.VBProject;
                // Remove takes the component object, so it is looked up by name first. Any
                // failure, including an unknown module name, is ignored.
                vbProject.VBComponents.Remove(vbProject.VBComponents.Item(moduleName));
            }
            catch
            {
            }
        }

        #endregion Methods
    }
}
