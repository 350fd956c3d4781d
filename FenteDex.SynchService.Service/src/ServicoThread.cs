/*
 * Windows service whose lifetime drives a Manager: the constructor creates it, OnStart initializes
 * it and starts its task, and OnStop stops that task. Failures in the constructor and in OnStart
 * are written to the service's event log, ExitCode is set to 1 and the exception is thrown again.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;
using FenteDex.SynchService.ViewModel;

namespace FenteDex.SynchService.Service {
    public class ServicoThread : ServiceBase {
        private readonly Manager _oManager;
        private IContainer components;

        /// <summary>
        ///     Constructor
        /// </summary>
        public ServicoThread() {
            // Runs first so that ServiceName is set before the event log is used, because
            // ServiceBase takes its log source from that name.
            InitializeComponent();
            try {
                // NotSupportedException is swallowed so that an overflow policy which cannot be
                // changed does not stop construction.
                try { EventLog.ModifyOverflowPolicy( OverflowAction.OverwriteAsNeeded, 0 ); } catch (NotSupportedException) { }
                _oManager = new Manager();
                Log.WriteEntry( "TS - Portal Service: está sendo Inicializado...", EventLogEntryType.Information );
            } catch (Exception e) {
                EventLog.WriteEntry( e.Message, EventLogEntryType.Error );
                ExitCode = 1;
                // The new exception carries only the caught one's message and inner exception.
                throw new Exception( e.Message, e.InnerException );
            }
        }

        /// <summary>
        /// Failures are written to the event log and rethrown, so the start is reported as failed.
        /// </summary>
        protected override void OnStart( string[] args ) {
            try {
                _oManager.Initialize();
                Log.WriteEntry( "TS - Synch Service: inicializado com Sucesso...", EventLogEntryType.Information );
                _oManager.StartTask();
            } catch (Exception erro) {
                var messages = new StringBuilder();
                messages.Append( erro.Message );
                // Builds the message the same way as in Main, with a trailing newline after each
                // inner message.
                while (erro.InnerException != null) {
                    erro = erro.InnerException;
                    messages.Append( erro.Message + Environment.NewLine );
                }
                EventLog.WriteEntry( messages.ToString(), EventLogEntryType.Error );
                ExitCode = 1;
                throw;
            }
        }

        protected override void OnStop() {
            _oManager.StopTask();
            Log.WriteEntry( "TS - Synch Service: foi parado!" );
        }

        protected override void Dispose( bool disposing ) {
            if ( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent() {
            components = new Container();
            ServiceName = "ServicoThread";
        }
    }
}
