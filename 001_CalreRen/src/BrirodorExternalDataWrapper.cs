/*
 * Wraps a Revit UIApplication and exposes the active UI document, document, view, selection and
 * creation objects. Each is read afresh from UiApp.ActiveUIDocument on every access, so it follows
 * whichever document is active. Only the ExternalCommandData constructor records the instance in
 * the static Current and sets CommandData.
 */
using System;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Application = Autodesk.Revit.Creation.Application;
using Document = Autodesk.Revit.DB.Document;

#region

#endregion

public class BrirodorExternalDataWrapper
{
    public BrirodorExternalDataWrapper(ExternalCommandData commandData)
    {
        CommandData = commandData;
        UiApp = commandData.Application;

        Current = this;
    }

    /// <summary>
    /// This constructor leaves CommandData null and does not change Current.
    /// </summary>
    public BrirodorExternalDataWrapper(UIApplication uiApp)
    {
        UiApp = uiApp;
    }

    public ExternalCommandData CommandData { get; private set; }

    public static BrirodorExternalDataWrapper Current { get; private set; }

    /// <summary>
    /// Each read builds a new, unstarted Transaction named with the fixed GUID text; the caller
    /// must Start it, Commit or roll it back, and dispose it.
    /// </summary>
    public Transaction NewTransaction {
        get
        {
            var needGuid = new Guid("e17ac001-ec57-432a-a570-16b9dcff6110");
            var tr=new Transaction(this.Doc, needGuid.ToString());
           return tr;
        }
        
    }
           
    public UIApplication UiApp { get; private set; }

    public UIDocument UiDoc
    {
        get
        {
            return UiApp.ActiveUIDocument;
        }
    }

    public Autodesk.Revit.ApplicationServices.Application App => UiApp.Application;

    public View ActiveViewExt
    {
        get
        {
            // Null when Revit has no active UI document; Doc, ProjInfo, DocCreater and Selection
            // also return null in that case.
            if (null == UiDoc)
                return null;
               return UiDoc.ActiveView;
        }
    }

    public Element ProjInfo
    {
        get
        {
            if (null == Doc)
                return null;
                return Doc.ProjectInformation;
        }
    }

    public Document Doc
    {
        get
        {
            if (null == UiDoc)
                return null;
            return UiDoc.Document;
        }
    }

    public Application AppCreater => App.Create;

    public Autodesk.Revit.Creation.Document DocCreater
    {
        get
        {
            if (null == Doc)
                return null;
           return Doc.Create;
        }
    }

    public Selection Selection
    {
        get
        {
            if (null == UiDoc)
                return null;
            return UiDoc.Selection;
        }
    }

    public ProductType RevitType => App.Product;
}
