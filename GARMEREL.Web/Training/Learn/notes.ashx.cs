/*
 * Serves note requests for a learning page as plain text, choosing the work by the action query
 * value: save stores a new note for the session user, getnotes returns a JavaScript snippet that
 * rebuilds the #notesMain list, and del and edit change a note only when its stored author matches
 * the session user. Query values are copied into a PRINOVIO_notes object and passed to
 * ADOTKS_notes. Replies are short status words or script, and every value placed in the script
 * passes through Enc. Session state is required so the logged-in user can be read.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Collections;
using RM.Common.DotNetCode;

using RM.Common.DotNetJson;
using RM.Common.DotNetBean;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.Learn
{
    public class notes : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // A missing or empty action, or one that matches no branch, leaves the response body
            // empty.
            if (context.Request.QueryString["action"] != null && context.Request.QueryString["action"] != "")
            {
                string action = context.Request.QueryString["action"].ToString();
                ADOTKS_notes ado = new ADOTKS_notes();

                if (action == "save")
                {
                    PRINOVIO_notes notes;
                    notes = new PRINOVIO_notes();
                    notes.CoursewareDetail_CdId = context.Request.QueryString["pid"].ToString();

                    notes.Notes_CsId = context.Request.QueryString["Key"].ToString();
                    notes.Notes_Datetime = DateTime.Now;
                    notes.DeleteMark = 1;
                    notes.Notes_ItId = CommonHelper.GetGuid;
                    // A missing Time value converts to 0, and a non-numeric one throws a
                    // FormatException.
                    notes.PlayTime = Convert.ToSingle(context.Request.QueryString["Time"]);

                    if (RequestSession.GetSessionUser() != null)
                    {
                        // ChartText wins over Text whenever it is present, even if it is empty.
                        if (context.Request.QueryString["ChartText"]==null)
                        {
                            notes.Shares_AnswerContext = context.Request.QueryString["Text"].ToString();
                        }
                        else
                        {
                            notes.Shares_AnswerContext = context.Request.QueryString["ChartText"].ToString();
                        }
                        notes.Notes_AnswerId = RequestSession.GetSessionUser().UserId.ToString();
                        notes.Notes_AnswerName = RequestSession.GetSessionUser().UserName.ToString();
                        // Add's return is read as an affected-row count: above zero answers ok,
                        // otherwise no.
                        int result = ado.Add(notes);
                        if (result > 0)
                        {
                            context.Response.Write("ok");
                        }
                        else
                        {
                            context.Response.Write("no");
                        }
                    }
                    else
                    {
                        context.Response.Write("nouser");
                    }


                }
                if (action == "getnotes")
                {

                    // Without a session user, myid stays empty and is still passed to
                    // GetNotesList2.
                    string myid = "";
                    if (RequestSession.GetSessionUser() != null)
                    {
                        myid = RequestSession.GetSessionUser().UserId.ToString();
                    }
                    IList list = ado.GetNotesList2(context.Request.QueryString["pid"].ToString(), myid);
                    if (list.Count > 0)
                    {
                        // The reply is script for the client to run: it clears #notesMain and then
                        // prepends all items inside one double-quoted string literal, so every
                        // inserted value must be encoded for JavaScript.
                        string result = "$(\"#notesMain\").html(\"\");$(\"#notesMain\").prepend(\"";
                        foreach (object li in list)
                        {
                            PRINOVIO_notes notes = (PRINOVIO_notes)li;
                            // The note text is written twice, once as visible content and once in
                            // the thtm attribute of the edit icon; the data attribute on both
                            // icons carries the note key for later edit and del calls.
                            result += "<li id='" + Enc(notes.Notes_ItId) + "' class='clear'><div class='fl tou'><img src='/mall/User_Image.ashx?id=" + Enc(notes.Notes_AnswerId) + "' width='52' height='52' /></div><div class='huifu'><span class='name'>" + Enc(notes.Notes_AnswerName) + "：</span>" + Enc(notes.Shares_AnswerContext) + "<img data='" + Enc(notes.Notes_ItId) + "' class='editimg' thtm='" + Enc(notes.Shares_AnswerContext) + "' src='/Themes/Images/16/2012080412511.png'/><img data='" + Enc(notes.Notes_ItId) + "' class='delimg' src='/Themes/Images/16/bullet_cross.png'/></div></li>";
                        }
                        result += "\");";
                        context.Response.Write(result);
                    }
                    else
                    {
                        // An empty list shows the localized text for the Learn_notlogin1 key
                        // instead of items.
                        context.Response.Write("$(\"#notesMain\").html(\"" + LanguageHelper.GetKey("Learn_notlogin1","") + "\")");
                    }
                }
                if (action == "del")
                {
                    string key = context.Request.QueryString["Key"].ToString();
                    if (!string.IsNullOrEmpty(key))
                    {
                        //只删自己的笔记
                        PRINOVIO_notes old = ado.GetByKey(key);
                        // The && chain short-circuits, so Delete runs only after the note exists,
                        // a user is logged in and the stored author equals that user; any failed
                        // step answers no.
                        if (old != null && RequestSession.GetSessionUser() != null && old.Notes_AnswerId == RequestSession.GetSessionUser().UserId && ado.Delete(key) > 0)
                        {
                            context.Response.Write("ok");
                            // Each reply ends the response and returns, so no later branch writes
                            // more output.
                            context.Response.End();
                            return;
                        }
                        else
                        {
                            context.Response.Write("no");
                            context.Response.End();
                            return;
                        }
                    }
                    context.Response.Write("no");
                    context.Response.End();
                    return;
                }
                if (action == "edit")
                {
                    string key = context.Request.QueryString["Key"].ToString();
                    string Text = context.Request.QueryString["Text"].ToString();
                    if(!string.IsNullOrEmpty(key)&& !string.IsNullOrEmpty(Text)){
                        // Only the text and key are set on model, so updateContext receives just
                        // the new content and the note to change.
                        PRINOVIO_notes model=new PRINOVIO_notes();
                        model.Shares_AnswerContext=Text;
                        model.Notes_ItId=key;
                        //只改自己的笔记
                        PRINOVIO_notes old = ado.GetByKey(key);
                        // This is the same ownership chain as in del: updateContext runs only when
                        // every earlier check passes.
                        if (old != null && RequestSession.GetSessionUser() != null && old.Notes_AnswerId == RequestSession.GetSessionUser().UserId && ado.updateContext(model) > 0)
                        {
                            context.Response.Write("ok");
                            context.Response.End();
                            return;
                        }
                        else
                        {
                            context.Response.Write("no");
                            context.Response.End();
                            return;
                        }
                    }
                    context.Response.Write("no");
                    context.Response.End();
                    return;
                }
            }
        }

        private static string Enc(string s)
        {
            return HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(s ?? ""));
        }

        public bool IsReusable
        {
            get
            {
                // Returning false makes ASP.NET use a fresh handler instance for each request
                // instead of reusing one.
                return false;
            }
        }
    }
}
