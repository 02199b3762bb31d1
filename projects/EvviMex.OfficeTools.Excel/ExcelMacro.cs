using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using EvviMex.OfficeTools.Office;
using Microsoft.Office.Interop.Excel;
using Microsoft.Vbe.Interop;

namespace EvviMex.OfficeTools.Excel
{
  public class ExcelMacro
  {
    public static void AddMacro(Workbook wb, string moduleName, string macroText)
    {
      int procedureEnd = 0;
      try
      {
        // New code is appended after the last existing line of the module.
        procedureEnd = wb.VBProject.VBComponents.Item(moduleName).CodeModule.CountOfLines + 1;
        wb.VBProject.VBComponents.Item(moduleName).CodeModule.InsertLines(procedureEnd, macroText);
      }
      catch (Exception ex)
      {
        if (ex is COMException)
        {
          // This COM error code appears when access to the VBA project object model is not
          // trusted; it is mapped to code 1004 with the instructions text.
          if ((ex as COMException).ErrorCode == -2146827284)
            throw new MSOfficeException("Das Makro kann nicht erstellt werden, da die Sicherheitsstufe zu hoch eingestellt ist." + " Bitte unter Extras / Makro / Sicherheit... im Register [Vertrauenswürde Herausgeber] die CheckBox Zugriff auf Visual Basic Projekt vertrauen aktivieren.", ex, 1004);
          else
            throw new MSOfficeException(ex.Message, ex, (ex as COMException).ErrorCode);
        }
        else
          throw ex;
      }

    }

    public static void DeleteMacro(Workbook wb, string moduleName, string procFuncName)
    {
      int procedureStart = 0;
      int procedureEnd = 0;
      try
      {
        //In Excel-Workbooks noch nicht repariert -> Dialog kommt dann zu sehen (tritt nur im ungsicherem Modus auf)
        Microsoft.Vbe.Interop.CodeModule cm = wb.VBProject.VBComponents.Item(moduleName).CodeModule;
        procedureStart = cm.get_ProcStartLine(procFuncName, vbext_ProcKind.vbext_pk_Proc);
        // ProcCountLines returns a line count, not an end line, which is what DeleteLines expects
        // as its second argument.
        procedureEnd = cm.get_ProcCountLines(procFuncName, vbext_ProcKind.vbext_pk_Proc);

        if (procedureEnd > 0)
          cm.DeleteLines(procedureStart, procedureEnd);
      }
      catch
      { //es traten mit Excel 2003 Programmabstürze auf - einfach bei Exceptions beenden in diesem Falle, da wir das
        //Makro ggf. darüber gelöscht haben - eigentlich ist es schwer denkbar das es hier zu Programfehlern bzw. Excelfehler führen muss
      }
    }
    /// <summary>
    /// Prüft ob ein Makro im Modul vorhanden ist
    /// </summary>
    /// <param name="wb"></param>
    /// <param name="moduleName"></param>
    /// <param name="procFuncName"></param>
    /// <returns></returns>
    public static bool MacroExists(Workbook wb, string moduleName, string procFuncName)
    {
      try
      {
        // A missing module or procedure raises a COM error, so any exception is read as "does not
        // exist".
        return wb.VBProject.VBComponents.Item(moduleName).CodeModule.get_ProcBodyLine(procFuncName, vbext_ProcKind.vbext_pk_Proc) > 0;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Fügt der Arbeitsmappe ein Modul hinzu
    /// </summary>
    /// <param name="wb"></param>
    /// <param name="moduleName"></param>
    public static void AddModule(Workbook wb, string moduleName)
    {
      string result = string.Empty;
      try
      {
        // Item throws when the module is missing, leaving result empty, so a new module is added
        // only in that case. An existing module is never duplicated.
        result = wb.VBProject.VBComponents.Item(moduleName).Name;
      }
      catch { }
      if (result == string.Empty)
      {
        try
        {
          wb.VBProject.VBComponents.Add(vbext_ComponentType.vbext_ct_StdModule).Name = moduleName;
        }
        catch (Exception ex)
        {
          if (ex is COMException)
          {
            if ((ex as COMException).ErrorCode == -2146827284)
              throw new MSOfficeException("Das Makro kann nicht erstellt werden, da die Sicherheitsstufe zu hoch eingestellt ist." + " Bitte unter Extras / Makro / Sicherheit... im Register [Vertrauenswürde Herausgeber] die CheckBox Zugriff auf Visual Basic Projekt vertrauen aktivieren.", ex, 1004);
            else
              throw new MSOfficeException(ex.Message, ex, (ex as COMException).ErrorCode);
          }
          else
            throw new MSOfficeException(ex.Message, ex);
        }
      }
    }


    /// <summary>
    /// Löscht ein Modul
    /// </summary>
    /// <param name="wb"></param>
    /// <param name="moduleName"></param>
    public static void DeleteModule(Workbook wb, string moduleName)
    {
      try
      {
        // Removing a module that does not exist, or a blocked project, is silently ignored.
        wb.VBProject.VBComponents.Remove(wb.VBProject.VBComponents.Item(moduleName));
      }
      catch { }
    }
  }
}
