/*
 * Seeds the backup database through a DBModel_Backup context with four user profiles, four
 * notification types and one administrator account. The profile and notification methods upsert by
 * key with AddOrUpdate and then save, so running them again rewrites the same rows. The account
 * method inserts only when no matching user name exists. Every method handles failure the same
 * way: it writes entity validation errors to the console, then rethrows a plain Exception carrying
 * the FullMessage(false) text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Migrations;
using System.Data.Entity.Validation;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Admin.ContextModel.Backup
{
    public static class InitialData
    {
        #region U002_Perfil_Usuario

        /// <summary>
        /// Upserts the four profiles, matching each on its key U002_ID, so a renamed entry here
        /// replaces the stored name on the next run.
        /// </summary>
        public static void InsertU002Data(DBModel_Backup context)
        {
            try
            {
                var u002s = new List<U002_Perfil_Usuario>
                {
                new U002_Perfil_Usuario { U002_ID = 1, U002_Nome = "Administrador"},
                new U002_Perfil_Usuario { U002_ID = 2, U002_Nome = "Gerente"},
                new U002_Perfil_Usuario { U002_ID = 3, U002_Nome = "Supervisor"},
                new U002_Perfil_Usuario { U002_ID = 4, U002_Nome = "Suporte"},
            };
                foreach (var u002 in u002s)
                    context.U002_Perfil_Usuario.AddOrUpdate(u002);

                // One SaveChanges commits all four rows, and a validation failure on any of them
                // throws here.
                context.SaveChanges();
            }
            catch (DbEntityValidationException dbEx)
            {
                // Each entry groups the failures of one tracked entity, and its type name and
                // state (such as Added or Modified) are printed before its property errors.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    Console.WriteLine("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        Console.WriteLine("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                // An exception thrown inside a catch clause is not caught by the Exception clause
                // below, so this leaves the method wrapped only once.
                throw new Exception(dbEx.FullMessage(false));
            }
            catch (Exception ex)
            {
                // Any other failure, such as a database error from SaveChanges, is wrapped the
                // same way, so callers only ever receive a plain Exception.
                throw new Exception(ex.FullMessage(false));
            }
        }

        #endregion

        #region S004_Tipo_Notificacao

        /// <summary>
        /// Upserts the four notification types keyed on S004_ID, each pairing a type word with an
        /// icon class string, and later runs overwrite both values.
        /// </summary>
        public static void InsertS004Data(DBModel_Backup context)
        {
            try
            {
                var s004s = new List<S004_Tipo_Notificacao>
                {
                    new S004_Tipo_Notificacao { S004_ID = 1, S004_Tipo = "info", S004_Icone = "fa fa-graduation-cap"},
                    new S004_Tipo_Notificacao { S004_ID = 2, S004_Tipo = "warning", S004_Icone = "fa fa-exclamation-triangle"},
                    new S004_Tipo_Notificacao { S004_ID = 3, S004_Tipo = "danger", S004_Icone = "fa fa-bomb"},
                    new S004_Tipo_Notificacao { S004_ID = 4, S004_Tipo = "success", S004_Icone = "fa fa-save"}                   
                    };

                foreach (var s004 in s004s)
                    context.S004_Tipo_Notificacao.AddOrUpdate(s004);

                context.SaveChanges();
            }
            catch (DbEntityValidationException dbEx)
            {
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    Console.WriteLine("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        Console.WriteLine("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                throw new Exception(dbEx.FullMessage(false));
            }
            catch (Exception ex)
            {
                throw new Exception(ex.FullMessage(false));
            }
        }
        #endregion

        /// <summary>
        /// Creates the administrator account only on the first run, and later runs leave an
        /// existing account untouched, so its password and profile are not reset.
        /// </summary>
        public static void InsertU001Data(DBModel_Backup context)
        {
            try
            {
                // DateTime.Now is read on every run but is only stored when the account is
                // actually inserted.
                var u001 = new U001_Usuarios
                {
                    U001_Nome = "Administrador",
                    U001_Usuario = "Administrador",
                    U001_Senha = "<ADMIN_PASSWORD_HASH>",
                    U001_Email = "administrador@mail.example",
                    U001_Data_Cadastro = DateTime.Now,
                    U001_Desativado = false,
                    U002_Perfil_ID = (int)U002_Perfil_Usuario_ENUM.Administrador

                };

                // An existing account counts as a match when the user name is equal, whatever
                // email it now holds, so a changed email does not lead to a second account.
                var existente = context.U001_Usuarios.FirstOrDefault(u => u.U001_Usuario == u001.U001_Usuario);

                if (existente == null)
                {
                    context.U001_Usuarios.Add(u001);
                    // SaveChanges sits inside the check, so a run that finds the account writes
                    // nothing.
                    context.SaveChanges();
                }
            }
            catch (DbEntityValidationException dbEx)
            {
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    Console.WriteLine("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        Console.WriteLine("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                throw new Exception(dbEx.FullMessage(false));
            }
            catch (Exception ex)
            {
                throw new Exception(ex.FullMessage(false));
            }
        }
    }
}
