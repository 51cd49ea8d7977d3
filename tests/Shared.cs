using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;

namespace Pos_Move.Tests
{
    /// <summary>What the test classes share: a form's fields and controls, a query's value, PMain opened as the host opens it.</summary>
    public static class Shared
    {
        /// <summary>The value of the named field, declared on the object's class or one of its bases.</summary>
        public static T F<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>Every control inside c, at any depth.</summary>
        public static IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control d in All(child)) yield return d;
            }
        }

        /// <summary>The first value the query returns; args are its parameters @p0, @p1, ...</summary>
        public static object Scalar(string sql, params object[] args)
        {
            using (SqlCommand c = new SqlCommand(sql, Host.Conn))
            {
                for (int i = 0; i < args.Length; i++) c.Parameters.AddWithValue("@p" + i, args[i]);
                return c.ExecuteScalar();
            }
        }

        /// <summary>Manage on the document full_id ("" for a new one) as PMain makes it for a user with every right; not yet shown.</summary>
        public static Manage Editor(string fullId)
        {
            return new Manage { Conn = Host.Conn, full_id = fullId, isEditable = true, isBatlah = true, isDeletable = true, is_can_see_cost = true };
        }

        /// <summary>Editor(fullId) shown as PMain shows it, so its Shown handler loads the document.</summary>
        public static Manage OpenManage(string fullId)
        {
            Manage m = Editor(fullId);
            m.Show();
            Application.DoEvents();
            return m;
        }

        /// <summary>Opens PMain as the host does, for a user with the given roles.</summary>
        public static PMain OpenMain(params string[] roles)
        {
            PMain form = new PMain { Conn = Host.Conn };
            form.UserRole.AddRange(roles);
            form.Show();
            Application.DoEvents();
            return form;
        }
    }
}
