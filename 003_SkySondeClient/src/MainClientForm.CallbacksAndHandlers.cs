using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using MathNet.Numerics.LinearRegression;
using ZedGraph;

namespace SkySonde_Client 
{
    /// <summary>
    /// Summary description for MainClientForm.
    /// </summary>
    // This form now strictly handles the visualization processing of the data.
    // All other processing is done in packetProcessor module.
    public partial class MainClientForm : Form
    {
        // Delegate function that updates the plots's data when a new point arrives.
        private void UpdatedOzoneData(SkySonde_Client.Packets.OzoneData ozoneData, double pressure, double altitude)
        {
            TimeSpan elapsedUTCTime = packetProcessor.ElapsedUTCTime;
            // The ascent flag is read once and used for every plot point of this packet, so all of
            // them are filed in the same ascent or descent set.
            bool inAscent = packetProcessor.InAscent;
            double livePressure = pressure;
            double liveAltitude = altitude;

            // Check if the data display is enabled.       
            if(enableDataDisplayCheckBox.Checked) 
            {
                this.ozonePartialPressureLabel.Text = String.Format("{0:0.000}", ozoneData.OzonePartialPressure);
                this.ozoneMixingRatioLabel.Text = String.Format("{0:0.0000}", ozoneData.OzoneMixingRatio);
                this.ozoneCellCurrentLabel.Text = String.Format("{0:0.000}", ozoneData.CellCurrent);
                this.ozonePumpTemperatureLabel.Text = String.Format("{0:0.00}", ozoneData.PumpTemperature);
                this.ozonePumpCurrentLabel.Text = String.Format("{0:0.0}", ozoneData.PumpCurrent);
                this.ozoneBatteryVoltageLabel.Text = String.Format("{0:0.0}", ozoneData.BatteryVoltage);

                // A total column of zero is treated as not yet available. The labels keep their
                // previous values, and no point is added to either total-column series below.
                if (ozoneData.TotalColumnOzone != 0)
                {     
                    this.ozoneTotalColumnLabel.Text = String.Format("{0:0.00}", ozoneData.TotalColumnOzone);
                    this.ozoneTotalColumnWithExtrapolationLabel.Text = String.Format("{0:0.00}", ozoneData.TotalColumnOzoneWithExtrapolation);
                }
                this.ozonesondeGroupBox.Invalidate();
            }

            if (enableDataPlottingCheckBox.Checked)
            {
                this.ozonePartialPressurePlot.AddPoint(elapsedUTCTime, livePressure, liveAltitude, ozoneData.OzonePartialPressure, inAscent);
                this.ozoneMixingRatioPlot.AddPoint(elapsedUTCTime, livePressure, liveAltitude, ozoneData.OzoneMixingRatio, inAscent);
                this.ozoneCellCurrentPlot.AddPoint(elapsedUTCTime, livePressure, liveAltitude, ozoneData.CellCurrent, inAscent);
                this.ozonePumpTemperaturePlot.AddPoint(elapsedUTCTime, livePressure, liveAltitude, ozoneData.PumpTemperature, inAscent);
                this.ozonePumpCurrentPlot.AddPoint(elapsedUTCTime, livePressure, liveAltitude, ozoneData.PumpCurrent, inAscent);
                this.ozoneBatteryVoltagePlot.AddPoint(elapsedUTCTime, livePressure, liveAltitude, ozoneData.BatteryVoltage, inAscent);


                // Both total-column series receive a point together, so they always have the same
                // number of points.
                if (ozoneData.TotalColumnOzone != 0)
                {
                    this.ozoneTotalColumnPlot.AddPoint(PLOT_INDEX_OZONE_TOTAL_COLUMN, elapsedUTCTime, livePressure, liveAltitude, ozoneData.TotalColumnOzone, inAscent);
                    this.ozoneTotalColumnPlot.AddPoint(PLOT_INDEX_OZONE_TOTAL_COLUMN_WITH_EXTRAPOLATION, elapsedUTCTime, livePressure, liveAltitude, ozoneData.TotalColumnOzoneWithExtrapolation, inAscent);       
                }
            }
        }

        // Delegate function that updates the plots's data when a new point arrives.
        private void UpdatedHygroData(SkySonde_Client.Packets.HygroData hygroData, double pressure, double altitude)
        {
            Packets.HygroCalPacket hygroCalData = packetProcessor.HygroCalPacket;
            TimeSpan elapsedUTCTime = packetProcessor.ElapsedUTCTime;
            bool inAscent = packetProcessor.InAscent;

            // Check if the data display is enabled.       
            if (enableDataDisplayCheckBox.Checked)
            {
                // The "0." format rounds to a whole number; for example, 57.6 is shown as "58".
                this.hygroFrostCoverageLabel.Text = String.Format("{0:0.}", hygroData.FrostCoverage);
                this.hygroFilteredFrostCoverageLabel.Text = String.Format("{0:0.}", hygroData.FilteredFrostCoverage);
                this.hygroSunlightLabel.Text = String.Format("{0:0.}", hygroData.AmbientSunlight);
                this.hygroMirrorHeatLabel.Text = String.Format("{0:0.}", hygroData.MirrorHeat);
                this.hygroHumidityLabel.Text = String.Format("{0:0.00}", hygroData.RelativeHumidity);
                this.hygroFrostpointTemperatureLabel.Text = String.Format("{0:0.00}", hygroData.FrostpointTemperature);
                this.hygroWaterVaporMixingRatioLabel.Text = String.Format("{0:0.00}", hygroData.WaterVaporMixingRatio);
                this.hygroTotalColumnWaterLabel.Text = String.Format("{0:0.00}", hygroData.TotalColumnWaterLiquid);
                this.hygroOpticsBlockTemperatureLabel.Text = String.Format("{0:0.000}", hygroData.OpticsBlockTemperature);
                this.hygroAltitudeLabel.Text = String.Format("{0:0.}", hygroData.Altitude);
                this.hygroPressureLabel.Text = String.Format("{0:0.0}", hygroData.Pressure);                
                this.hygroPressureSensorTemperatureLabel.Text = String.Format("{0:0.0}", hygroData.PressureSensorTemperature);
                this.hygroBatteryVoltageLabel.Text = String.Format("{0:0.0}", hygroData.BatteryVoltage);

                // Update the firmware & s/n information if we've received it.
                if (hygroCalData != null)
                {
                    // Firmware is shown when the major or minor version is nonzero, so 2.0 is shown
                    // too. A version of 0.0 (a packet without one) is shown with the mirror number
                    // alone.
                    if (hygroCalData.VersionMajor != 0 || hygroCalData.VersionMinor != 0)
                    {
                        // The format pads the mirror number to four digits; for example, mirror 12
                        // with firmware 3.1 gives "Hygrometer Plots (#0012 Firmware 3.1)".
                        this.hygroGroupBox.Text = String.Format("Hygrometer Plots (#{0:d4} Firmware {1:d}.{2:d})", hygroCalData.MirrorNumber, hygroCalData.VersionMajor, hygroCalData.VersionMinor);
                    }
                    else
                    {
                        this.hygroGroupBox.Text = String.Format("Hygrometer Plots (#{0:d4})", hygroCalData.MirrorNumber);
                    }
                }

                this.hygroGroupBox.Invalidate();
            }
                
                // The plotting checkbox is read on every packet. Unchecking it drops incoming
                // points, and they are not added later.
                if(enableDataPlottingCheckBox.Checked)
                {
                    double livePressure = pressure;
                    double liveAltitude = altitude;
                    this.altitudePlot.AddPoint(PLOT_INDEX_HYGRO_ALTITUDE, elapsedUTCTime, livePressure, liveAltitude, hygroData.Altitude, inAscent);

                    // Make sure that all plots match, so slightly reorder.
                    this.hygroFrostCoveragePlot.AddPoint(PLOT_INDEX_HYGRO_FROST_COVERAGE, elapsedUTCTime, livePressure, liveAltitude, hygroData.FrostCoverage, inAscent);
                    // The filtered frost coverage goes to series 0 and the raw value to series 1
                    // of the same plot.
                    this.hygroFrostCoveragePlot.AddPoint(PLOT_INDEX_HYGRO_FILTERED_FROST_COVERAGE, elapsedUTCTime, livePressure, liveAltitude, hygroData.FilteredFrostCoverage, inAscent);
                    this.hygroSunlightPlot.AddPoint(elapsedUTCTime, livePressure, liveAltitude, hygroData.AmbientSunlight, inAscent);
                    this.hygroMirrorHeatPlot.AddPoint(elapsedUTCTime, livePressure, liveAltitude, hygroData.MirrorHeat, inAscent);
                    this.humidityPlot.AddPoint(PLOT_INDEX_HYGRO_HUMIDITY, elapsedUTCTime, livePressure, liveAltitude, hygroData.RelativeHumidity, inAscent);
                    this.hygroFrostpointPlot.AddPoint(PLOT_INDEX_HYGRO_FROSTPOINT, elapsedUTCTime, livePressure, liveAltitude, hygroData.FrostpointTemperature, inAscent);
                    this.hygroMixingRatioPlot.AddPoint(elapsedUTCTime, livePressure, liveAltitude, hygroData.WaterVaporMixingRatio, inAscent);
                    this.radiosondeMixingRatioPlot.AddPoint(PLOT_INDEX_HYGRO_MIXING_RATIO, elapsedUTCTime, livePressure, liveAltitude, hygroData.WaterVaporMixingRatio, inAscent);
                    this.totalColumnWaterPlot.AddPoint(PLOT_INDEX_HYGRO_TOTAL_COLUMN_WATER, elapsedUTCTime, livePressure, liveAltitude, hygroData.TotalColumnWaterLiquid, inAscent);
                    this.hygroOpticsBlockTemperaturePlot.AddPoint(elapsedUTCTime, livePressure, liveAltitude, hygroData.OpticsBlockTemperature, inAscent);
                    this.hygroPressureSensorTemperaturePlot.AddPoint(elapsedUTCTime, livePressure, liveAltitude, hygroData.PressureSensorTemperature, inAscent);
                    this.hygroBatteryVoltagePlot.AddPoint(elapsedUTCTime, livePressure, liveAltitude, hygroData.BatteryVoltage, inAscent);
                }
        }
        
        // Delegate function that updates the time information when new data arrives.
        private void SetTime(DateTime dateTime ,TimeSpan elapsedTime)
        {
            if(this.InvokeRequired)
            {
                // BeginInvoke queues the call on the UI thread and returns at once, so the packet
                // thread never waits on the UI. Queued calls run in the order they were posted.
                this.BeginInvoke(new PacketProcessor.SetTimeDelegate(SetTime), new object[] { dateTime, elapsedTime });
                return;
            }
        
            // Check if enough time has elasped since the last DateTime and ElapsedTime update.
            if (!DisplayDelayFinished(ref prevSetTimeDateTime))
                return;

            this.systemTimeLabel.Text = dateTime.ToLongTimeString();
            // TimeSpan.Hours wraps at 24 and the fields are not zero-padded. For example, 1 h 5
            // min 3 s is shown as "1:5:3", and 25 h 0 min 7 s as "1:0:7".
            this.systemElapsedTimeLabel.Text = String.Format("{0:d}:{1:d}:{2:d}", elapsedTime.Hours, elapsedTime.Minutes, elapsedTime.Seconds);

            // The labels above are updated even when the data display is disabled. Only the
            // group-box repaint depends on the checkbox.
            if (enableDataDisplayCheckBox.Checked)
            {
                this.timeGroupBox.Invalidate();
            }
        }

        // Delegate function that updates the title of the form
        private void SetTitle(String value)
        {
            if(this.InvokeRequired)
            {
                this.BeginInvoke(new PacketProcessor.StringParameterDelegate(SetTitle), new object[] { value });
                return;
            }          
            
            this.Text = value;
        }

        // Delegate function that updates the status when new data arrives.
        private void SetStatus(PacketProcessor.StatusIndicator indicator)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new PacketProcessor.SetStatusDelegate(SetStatus), new object[] { indicator });
                return;
            }

            // Check if the data display is enabled.       
            if (enableDataDisplayCheckBox.Checked)
            {
                // When the data display is disabled, lights are neither set nor re-armed. A light
                // that is already on still clears when its running timer fires.
                switch (indicator)
                {
                    case PacketProcessor.StatusIndicator.PTU:
                        // Stopping and restarting the timer resets its interval. The light stays
                        // filled while packets of this type keep arriving within one interval, and
                        // the matching StatusClearingTimeout handler clears it once they stop.
                        this.statusClearingTimerPTU.Stop();
                        ptuReceived = true;
                        this.ptuStatusPictureBox.Invalidate();
                        this.statusClearingTimerPTU.Start();
                        break;
                    case PacketProcessor.StatusIndicator.PTUX:
                        this.statusClearingTimerPTUX.Stop();
                        ptuxReceived = true;
                        this.ptuxStatusPictureBox.Invalidate();
                        this.statusClearingTimerPTUX.Start();
                        break;
                    case PacketProcessor.StatusIndicator.GPS:
                        this.statusClearingTimerGPS.Stop();
                        gpsReceived = true;
                        this.gpsStatusPictureBox.Invalidate();
                        this.statusClearingTimerGPS.Start();
                        break;
                    case PacketProcessor.StatusIndicator.GPSX:
                        this.statusClearingTimerGPSX.Stop();
                        gpsxReceived = true;
                        this.gpsxStatusPictureBox.Invalidate();
                        this.statusClearingTimerGPSX.Start();
                        break;
                    case PacketProcessor.StatusIndicator.O3:
                        this.statusClearingTimerO3.Stop();
                        o3Received = true;
                        this.o3StatusPictureBox.Invalidate();
                        this.statusClearingTimerO3.Start();
                        break;
                    case PacketProcessor.StatusIndicator.H2O:
                        this.statusClearingTimerH2O.Stop();
                        h2oReceived = true;
                        this.h2oStatusPictureBox.Invalidate();
                        this.statusClearingTimerH2O.Start();
                        break;
                    case PacketProcessor.StatusIndicator.OTHER:
                        this.statusClearingTimerOther.Stop();
                        otherReceived = true;
                        this.otherStatusPictureBox.Invalidate();
                        this.statusClearingTimerOther.Start();
                        break;
                    default:
                        break;
                }        
            }
        }

        private void GPSNMEAOutput(String value)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new PacketProcessor.StringParameterDelegate(GPSNMEAOutput), new object[] { value });
                return;
            }

            // This runs on the UI thread and writes straight to the serial port, so a slow write
            // delays other queued UI work.
            this.gpsNMEAOutputSerialPort.Write(value);
        }

        private void FlightModeEntered()
        {
            if(this.InvokeRequired)
            {
                this.BeginInvoke(new PacketProcessor.VoidParameterDelegate(FlightModeEntered));
                return;
            }

            // For now, we will clear all points on a single plot when the system switches mode to flight mode.
            // In future, we may want to move all data down to 0 elevation.
            ClearAllPlots();
            ChangeAllPlotsToAltitudeIndep();

            // The menu item is disabled so flight mode cannot be forced again once it has been
            // entered.
            this.forceFlightModeToolStripMenuItem.Enabled = false;
        }

        // Delegate function for when packetProcessor is reprocessing and is updating its progress.
        private void UpdateReprocessingProgress(float percent)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new PacketProcessor.UpdateReprocessingDelegate(UpdateReprocessingProgress), new object[] { percent });
                return;
            }

            // Check if enough time has elasped since the last DateTime and ElapsedTime update, unless reached 100%.
            if (percent < 100 && !DisplayDelayFinished(ref prevUpdateReprocessingDateTime))
                return;

            DateTime utcTime = this.packetProcessor.DateTime;
            TimeSpan elapsedUTCTime = this.packetProcessor.ElapsedUTCTime;

            this.systemTimeLabel.Text = utcTime.ToLongTimeString();
            this.systemElapsedTimeLabel.Text = String.Format("{0:d}:{1:d}:{2:d}", elapsedUTCTime.Hours, elapsedUTCTime.Minutes, elapsedUTCTime.Seconds);

            // One decimal place is shown; for example, 42.37 is displayed as "Reprocessing 42.4%".
            this.toolStripStatusLabel1.Text = String.Format("Reprocessing {0:0.0}%", percent);

            // Check if the data display is enabled.       
            if (enableDataDisplayCheckBox.Checked)
            {
                // Refresh repaints at once rather than queuing an invalidation. This keeps the
                // progress visible while reprocessing keeps the message queue busy.
                this.Refresh();
            }
        }

        // For Reprocessing; limit the rate that UI is having display updated.
        // Returns true if the minimum time interval has elapsed.
        // @param previouslyUpdatedDateTime : the date time of when a display value was previously updated and refreshed.
        protected bool DisplayDelayFinished(ref DateTime previouslyUpdatedDateTime)
        {
            // If not in reprocessing mode, simply return true;
            if (!packetProcessor.IsReprocessing) return true;

            // Check if enough time has elasped since the last DateTime and ElapsedTime update.
            DateTime thisDateTime = System.DateTime.UtcNow;
            // Throttling applies only while reprocessing, with at most one accepted update per 100
            // ms for each tracked timestamp. For example, calls at 0, 50 and 120 ms after the last
            // update give false at 50 and true at 120. The timestamp then moves to 120, so the
            // next call is accepted only from 220 ms on.
            if ((thisDateTime - previouslyUpdatedDateTime).TotalMilliseconds >= 100)
            {
                // The caller's timestamp advances only when an update is accepted. Rejected calls
                // do not push the next allowed update further out.
                previouslyUpdatedDateTime = thisDateTime;
                return true;
            }

            return false;
        }

        // Clears all the points on any open plot.
        private void ClearAllPlots()
        {
            if (this.singlePlotList != null)
            {
                foreach (SinglePlot singlePlot in this.singlePlotList)
                {
                    singlePlot.ClearPlot();
                }
            }

            if (this.multiPlotList != null)
            {
                foreach (MultiPlot multiPlot in this.multiPlotList)
                {
                    multiPlot.ClearPlot();
                }
            }
        }

        // Delegate function for when packetProcessor is done reprocessing.
        private void DoneReprocessing()
        {
            // The check uses a child control, which was created on the same UI thread as the form,
            // so it gives the same answer as the form's own check.
            if (this.radiosondePressureCheckBox.InvokeRequired)
            {
                this.BeginInvoke(new PacketProcessor.VoidParameterDelegate(DoneReprocessing));
                return;
            }

            ErrorStatusHandler.ReportStatus("Successfully finished reprocessing data");
            MessageBox.Show(this, "Successfully finished reprocessing data", "Finished Reprocessing",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        // Delegate function that deasserts the status indicator after a timeout.
        public void StatusClearingTimeoutPTU(Object obj, EventArgs args)
        {
            // The timer is stopped so it acts as a single timeout. It starts again only when
            // SetStatus sees another packet of this type.
            this.statusClearingTimerPTU.Stop();
            ptuReceived = false;
            this.ptuStatusPictureBox.Invalidate();
        }

        // Delegate function that deasserts the status indicator after a timeout.
        public void StatusClearingTimeoutPTUX(Object obj, EventArgs args)
        {
            this.statusClearingTimerPTUX.Stop();
            ptuxReceived = false;
            this.ptuxStatusPictureBox.Invalidate();
        }

        // Delegate function that deasserts the status indicator after a timeout.
        public void StatusClearingTimeoutGPS(Object obj, EventArgs args)
        {
            this.statusClearingTimerGPS.Stop();
            gpsReceived = false;
            this.gpsStatusPictureBox.Invalidate();
        }

        // Delegate function that deasserts the status indicator after a timeout.
        public void StatusClearingTimeoutGPSX(Object obj, EventArgs args)
        {
            this.statusClearingTimerGPSX.Stop();
            gpsxReceived = false;
            this.gpsxStatusPictureBox.Invalidate();
        }

        // Delegate function that deasserts the status indicator after a timeout.
        public void StatusClearingTimeoutO3(Object obj, EventArgs args)
        {
            statusClearingTimerO3.Stop();
            o3Received = false;
            this.o3StatusPictureBox.Invalidate();
        }

        // Delegate function that deasserts the status indicator after a timeout.
        public void StatusClearingTimeoutH2O(Object obj, EventArgs args)
        {
            statusClearingTimerH2O.Stop();
            h2oReceived = false;
            this.h2oStatusPictureBox.Invalidate();
        }

        // Delegate function that deasserts the status indicator after a timeout.
        public void StatusClearingTimeoutOther(Object sender, EventArgs e)
        {
            statusClearingTimerOther.Stop();
            otherReceived = false;
            this.otherStatusPictureBox.Invalidate();
        }

        // Delegate function called by SerialReceiver when finished the worker thread.
        private void WorkerThreadFinished()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new PacketProcessor.VoidParameterDelegate(WorkerThreadFinished));
                return;
            }

            Debug.WriteLine("Received worker thread finished.");

            // This flag must be set before the Close call below. Otherwise FormClosing would see
            // the thread as still running, cancel again and restart cleanup, and the window would
            // never close.
            threadCloseFinished = true;

            if (packetProcessor != null)
            {
                // Process the last of the data.
                packetProcessor.FinishCleanup();
            }

            // If a request to close the program was pending, close it.
            if (windowClosePending)
            {
                // The port is closed on the UI thread, where GPSNMEAOutput also writes. A queued
                // NMEA write therefore never runs at the same time as this close.
                if (gpsNMEAOutputSerialPort.IsOpen)
                {
                    gpsNMEAOutputSerialPort.Close();
                }
                this.Close();
            }
        }

        // Callback event for a form that is closing after it has received the WorkerThreadFinished event.
        private void MainClientForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (mapper != null)
            {
                // Map windows are shut down on every close attempt, including attempts that are
                // then cancelled below.
                mapper.ActuallyCloseBeforeProgramShutdown();
            }

            if (mapperSouthPole != null)
            {
                mapperSouthPole.Close();
            }

            // If the worker thread has not yet closed, then record that a request to close the program is
            // pending, trigger the worker thread to close, and cancel this close event.
            if (!threadCloseFinished)
            {
                // The close is cancelled until the worker thread reports it has finished.
                // WorkerThreadFinished then sets threadCloseFinished and calls Close again, which
                // comes back here and is allowed through. So this handler runs at least twice on a
                // normal exit, and everything above this block runs on each pass.
                e.Cancel = true;
                windowClosePending = true;

                if (packetProcessor != null)
                {
                    // Cleanup is started here, and FinishCleanup is called later from
                    // WorkerThreadFinished. StartCleanup runs again on every close attempt made
                    // before the thread finishes.
                    packetProcessor.StartCleanup();
                }
            }

            ErrorStatusHandler.Close();
        }

        // Delegate function called when the user chooses File->Quit.
        private void quitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This goes through FormClosing, so the window may stay open until the worker thread
            // finishes.
            this.Close();
        }

        // Delegate function called when the user chooses Help->About.
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using AboutBox aboutDialog = new AboutBox();
            aboutDialog.ShowDialog();
        }

        // Delegate function called when a new value is set in the opacity numeric up/down box.
        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            // The up/down value is a percentage; for example, 85 gives an opacity of 0.85 for this
            // form and every plot window.
            double newOpacity = ((double)this.numericUpDown1.Value) / 100;
            this.Opacity = newOpacity;    // Set the new opacity of the MainClient form

            if (this.singlePlotList != null)
            {
                foreach (SinglePlot singlePlot in singlePlotList)
                {
                    singlePlot.Opacity = newOpacity;  // Set the new opacities of the plots
                }
            }

            if (this.multiPlotList != null)
            {
                foreach (MultiPlot multiPlot in multiPlotList)
                {
                    multiPlot.Opacity = newOpacity;  // Set the new opacities of the plots
                }
            }
        }

        // Delegate function called when the user force switches to flight mode.
        private void forceFlightModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Confirm with the user
            DialogResult result = MessageBox.Show(this, "Force the switch to flight mode?", "Flight Mode Switch",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                // The time is logged in short format, so only hours and minutes are recorded.
                ErrorStatusHandler.ReportStatus("Forcing flight mode switch at " + packetProcessor.DateTime.ToShortTimeString());

                packetProcessor.ForceFlightMode();
            }
        }

        // The below code makes the single plots and MainClient be behind any dialog box that is shown.
        // It also allows the dialog box to activate without also activating the main form and single plots.
        private void MainClientForm_Activated(object sender, EventArgs e)
        {
            // Only visible plot windows are raised, so hidden plots stay hidden when the main form
            // is activated.
            if (this.singlePlotList != null)
            {
                foreach (SinglePlot singlePlot in singlePlotList)
                {
                    if (singlePlot.Visible)
                    {
                        NativeMethods.ShowInactiveTopmost(singlePlot);
                    }
                }
            }

            if (this.multiPlotList != null)
            {
                foreach (MultiPlot multiPlot in multiPlotList)
                {
                    if (multiPlot.Visible)
                    {
                        NativeMethods.ShowInactiveTopmost(multiPlot);
                    }
                }
            }

            NativeMethods.ShowInactiveTopmost(this);
        }

        // When a plot is closed, update the corresponding plot checkbox
        public void UpdateCheckBoxes(Form plot)
        {
            // Radiosonde Group
            this.radiosondeAltitudeCheckBox.Checked = this.altitudePlot.Visible;
            // Both pressure checkboxes control the single pressureDiffPlot, so both follow its
            // visibility.
            this.radiosondePressureCheckBox.Checked = this.pressureDiffPlot.Visible;
            this.hygroPressureCheckBox.Checked = this.pressureDiffPlot.Visible;
            this.iMetAirTemperatureCheckBox.Checked = this.radiosondeAirTemperaturePlot.Visible;
            this.iMetPotentialTemperatureCheckBox.Checked = this.radiosondePotentialTemperaturePlot.Visible;
            this.iMetHumidityCheckBox.Checked = this.humidityPlot.Visible;
            this.iMetFrostpointTemperatureCheckBox.Checked = this.hygroFrostpointPlot.Visible;
            this.iMetWaterVaporMixingRatioCheckBox.Checked = this.radiosondeMixingRatioPlot.Visible;
            this.iMetTotalColumnWaterCheckBox.Checked = this.totalColumnWaterPlot.Visible;
            this.iMetInternalTemperatureCheckBox.Checked = this.radiosondeInternalTemperaturePlot.Visible;
            this.iMetBatteryVoltageCheckBox.Checked = this.radiosondeBatteryVoltagePlot.Visible;
            this.iMetAscentRateCheckbox.Checked = this.radiosondeAscentRatePlot.Visible;

            // Ozonesonde Group
            this.ozonePartialPressureCheckBox.Checked = this.ozonePartialPressurePlot.Visible;
            this.ozoneMixingRatioCheckBox.Checked = this.ozoneMixingRatioPlot.Visible;
            // Both total-column checkboxes control one plot holding the plain and extrapolated
            // series, so they always match.
            this.ozoneTotalColumnCheckBox.Checked = this.ozoneTotalColumnPlot.Visible;
            this.ozoneTotalColumnWithExtrapolationCheckBox.Checked = this.ozoneTotalColumnPlot.Visible;
            this.ozoneCellCurrentCheckBox.Checked = this.ozoneCellCurrentPlot.Visible;
            this.ozonePumpTemperatureCheckBox.Checked = this.ozonePumpTemperaturePlot.Visible;
            this.ozonePumpCurrentCheckBox.Checked = this.ozonePumpCurrentPlot.Visible;
            this.ozoneBatteryVoltageCheckBox.Checked = this.ozoneBatteryVoltagePlot.Visible;

            // Hydrosonde Group
            this.hygroFrostCoverageCheckBox.Checked = this.hygroFrostCoveragePlot.Visible;
            this.hygroSunlightCheckBox.Checked = this.hygroSunlightPlot.Visible;
            this.hygroMirrorHeatCheckBox.Checked = this.hygroMirrorHeatPlot.Visible;
            this.hygroHumidityCheckBox.Checked = this.humidityPlot.Visible;
            this.hygroFrostpointTemperatureCheckBox.Checked = this.hygroFrostpointPlot.Visible;
            this.hygroWaterVaporMixingRatioCheckBox.Checked = this.hygroMixingRatioPlot.Visible;
            this.hygroTotalColumnWaterCheckBox.Checked = this.totalColumnWaterPlot.Visible;
            this.hygroOpticsBlockTemperatureCheckBox.Checked = this.hygroOpticsBlockTemperaturePlot.Visible;
            this.hygroPressureSensorTemperatureCheckBox.Checked = this.hygroPressureSensorTemperaturePlot.Visible;
            this.hygroBatteryVoltageCheckBox.Checked = this.hygroBatteryVoltagePlot.Visible;
        }

        // Delegate function for Plot Visibility checkbox.
        private void radiosondeAltitudeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Setting Checked on the partner checkbox raises its CheckedChanged, which sets this
            // checkbox back to the same value. A CheckBox raises CheckedChanged only when the
            // value actually changes, so the pair settles after one round. The same pairing
            // applies to pressure, humidity, frost point, total column water, total column ozone
            // and frost coverage, where two checkboxes share one plot.
            this.altitudePlot.Visible = this.radiosondeAltitudeCheckBox.Checked;
            this.hygroAltitudeCheckBox.Checked = this.radiosondeAltitudeCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void iMetPressureCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.pressureDiffPlot.Visible = this.radiosondePressureCheckBox.Checked;
            this.hygroPressureCheckBox.Checked = this.radiosondePressureCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void iMetAirTemperatureCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.radiosondeAirTemperaturePlot.Visible = iMetAirTemperatureCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void iMetPotentialTemperatureCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.radiosondePotentialTemperaturePlot.Visible = this.iMetPotentialTemperatureCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void iMetHumidityCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.hygroHumidityCheckBox.Checked = this.iMetHumidityCheckBox.Checked;
            this.humidityPlot.Visible = this.iMetHumidityCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void iMetFrostpointTemperatureCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.hygroFrostpointTemperatureCheckBox.Checked = this.iMetFrostpointTemperatureCheckBox.Checked;
            this.hygroFrostpointPlot.Visible = this.iMetFrostpointTemperatureCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void iMetInternalTemperatureCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.radiosondeInternalTemperaturePlot.Visible = this.iMetInternalTemperatureCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void iMetBatteryVoltageCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.radiosondeBatteryVoltagePlot.Visible = this.iMetBatteryVoltageCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void iMetAscentRateCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            this.radiosondeAscentRatePlot.Visible = this.iMetAscentRateCheckbox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void ozonePartialPressureCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.ozonePartialPressurePlot.Visible = this.ozonePartialPressureCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void OzoneMixingRatioCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.ozoneMixingRatioPlot.Visible = this.ozoneMixingRatioCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void ozoneTotalColumnCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.ozoneTotalColumnWithExtrapolationCheckBox.Checked = this.ozoneTotalColumnCheckBox.Checked;
            this.ozoneTotalColumnPlot.Visible = this.ozoneTotalColumnCheckBox.Checked;
        }
        // Delegate function for Plot Visibility checkbox.
        private void ozoneTotalColumnWithExtrapolationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.ozoneTotalColumnCheckBox.Checked = this.ozoneTotalColumnWithExtrapolationCheckBox.Checked;
            this.ozoneTotalColumnPlot.Visible = this.ozoneTotalColumnWithExtrapolationCheckBox.Checked;
        }


        // Delegate function for Plot Visibility checkbox.
        private void ozoneCellCurrentCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.ozoneCellCurrentPlot.Visible = this.ozoneCellCurrentCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void ozonePumpTemperatureCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.ozonePumpTemperaturePlot.Visible = this.ozonePumpTemperatureCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void ozonePumpCurrentCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.ozonePumpCurrentPlot.Visible = this.ozonePumpCurrentCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void ozoneBatteryVoltageCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.ozoneBatteryVoltagePlot.Visible = this.ozoneBatteryVoltageCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void hygroFrostCoverageCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.hygroFilteredFrostCoverageCheckBox.Checked = this.hygroFrostCoverageCheckBox.Checked;
            this.hygroFrostCoveragePlot.Visible = this.hygroFrostCoverageCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void hygroFilteredFrostCoverageCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.hygroFrostCoverageCheckBox.Checked = this.hygroFilteredFrostCoverageCheckBox.Checked;
            this.hygroFrostCoveragePlot.Visible = this.hygroFilteredFrostCoverageCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void hygroSunlightCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.hygroSunlightPlot.Visible = this.hygroSunlightCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void hygroMirrorHeatCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.hygroMirrorHeatPlot.Visible = this.hygroMirrorHeatCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void hygroHumidityCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.iMetHumidityCheckBox.Checked = this.hygroHumidityCheckBox.Checked;
            this.humidityPlot.Visible = this.hygroHumidityCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void hygroFrostpointTemperatureCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.iMetFrostpointTemperatureCheckBox.Checked = this.hygroFrostpointTemperatureCheckBox.Checked;
            this.hygroFrostpointPlot.Visible = this.hygroFrostpointTemperatureCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void hygroWaterVaporMixingRatioCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.hygroMixingRatioPlot.Visible = this.hygroWaterVaporMixingRatioCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void hygroOpticsBlockTemperatureCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.hygroOpticsBlockTemperaturePlot.Visible = this.hygroOpticsBlockTemperatureCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void hygroAltitudeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.altitudePlot.Visible = this.hygroAltitudeCheckBox.Checked;
            this.radiosondeAltitudeCheckBox.Checked = this.hygroAltitudeCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void hygroPressureCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.pressureDiffPlot.Visible = this.hygroPressureCheckBox.Checked;
            this.radiosondePressureCheckBox.Checked = this.hygroPressureCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void hygroPressureSensorTemperatureCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.hygroPressureSensorTemperaturePlot.Visible = this.hygroPressureSensorTemperatureCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void hygroBatteryVoltageCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.hygroBatteryVoltagePlot.Visible = this.hygroBatteryVoltageCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void iMetTotalColumnWaterCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.totalColumnWaterPlot.Visible = this.iMetTotalColumnWaterCheckBox.Checked;
            this.hygroTotalColumnWaterCheckBox.Checked = this.iMetTotalColumnWaterCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void hygroTotalColumnWaterCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.totalColumnWaterPlot.Visible = this.hygroTotalColumnWaterCheckBox.Checked;
            this.iMetTotalColumnWaterCheckBox.Checked = this.hygroTotalColumnWaterCheckBox.Checked;
        }

        // Delegate function for Plot Visibility checkbox.
        private void iMetWaterVaporMixingRatioCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.radiosondeMixingRatioPlot.Visible = this.iMetWaterVaporMixingRatioCheckBox.Checked;
        }

        // Delegate function to reduce plot points for all plots.
        private void ReduceAllPlotPoints()
        {
            foreach (SinglePlot singlePlot in this.singlePlotList)
            {
                singlePlot.ReducePlotPoints();
            }

            foreach (MultiPlot multiPlot in this.multiPlotList)
            {
                multiPlot.ReducePlotPoints();
            }

            ErrorStatusHandler.ReportStatus("Reducing all plot points at " + System.DateTime.UtcNow.ToLongTimeString());
        }

        // Delegate function to reduce change all plots to "flight mode."  
        private void ChangeAllPlotsToAltitudeIndep()
        {
            // Unlike ClearAllPlots, this loop and the one in ReduceAllPlotPoints assume both plot
            // lists are non-null, and would throw if called before they exist.
            foreach (SinglePlot singlePlot in this.singlePlotList)
            {
                singlePlot.SetPlotType(SinglePlot.PlotType.ALTITUDE_PLOT);
            }

            foreach (MultiPlot multiPlot in this.multiPlotList)
            {
                multiPlot.SetPlotType(MultiPlot.PlotType.ALTITUDE_PLOT);
            }
        }

        // Callback for when the user chooses to reduce the plots points on all plots.
        private void reducePlotPointsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ReduceAllPlotPoints();
        }

        // Callback for when the user enables or disables plots.
        private void enableDataPlottingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // This only enables or disables the individual visibility checkboxes. Whether points
            // are added is decided separately by the Update handlers, which read
            // enableDataPlottingCheckBox directly.
            bool isChecked = this.enableDataPlottingCheckBox.Checked;
            foreach (CheckBox plotEnableCheckBox in plottingCheckBoxList)
            {
                plotEnableCheckBox.Enabled = isChecked;
            }
        }

        // Delegate function for when the user enables or disables plots.
        private void enableDataDisplayCheckBox_CheckedChanged(object sender, EventArgs e)
        {
        }

        // Paint event of the status picture boxes.
        private void ptuStatusPictureBox_Paint(object sender, PaintEventArgs e)
        {
            Brush brush = Brushes.Red;
            Pen pen = Pens.Red;

            // A filled circle means a packet of this type arrived within the current timer
            // interval. An outline means none has arrived since the light was last cleared.
            if (ptuReceived)
            {
                e.Graphics.FillEllipse(brush, new Rectangle(0, 0, 24, 24));           
            } 
            else 
            {
                e.Graphics.DrawEllipse(pen, new Rectangle(0, 0, 24, 24));
            }
        }

        // Paint event of the status picture boxes.
        private void ptuxStatusPictureBox_Paint(object sender, PaintEventArgs e)
        {
            Brush brush = Brushes.Green;
            Pen pen = Pens.Green;

            if (ptuxReceived)
            {
                e.Graphics.FillEllipse(brush, new Rectangle(0, 0, 24, 24));
            }
            else
            {
                e.Graphics.DrawEllipse(pen, new Rectangle(0, 0, 24, 24));
            }
        }

        // Paint event of the status picture boxes.
        private void gpsStatusPictureBox_Paint(object sender, PaintEventArgs e)
        {
            Brush brush = Brushes.Black;
            Pen pen = Pens.Black;

            if (gpsReceived)
            {
                e.Graphics.FillEllipse(brush, new Rectangle(0, 0, 24, 24));
            }
            else
            {
                e.Graphics.DrawEllipse(pen, new Rectangle(0, 0, 24, 24));
            }
        }

        // Paint event of the status picture boxes.
        private void gpsxStatusPictureBox_Paint(object sender, PaintEventArgs e)
        {
            Brush brush = Brushes.Orange;
            Pen pen = Pens.Orange;
            if (gpsxReceived)
            {
                e.Graphics.FillEllipse(brush, new Rectangle(0, 0, 24, 24));
            }
            else
            {
                e.Graphics.DrawEllipse(pen, new Rectangle(0, 0, 24, 24));
            }
        }

        // Paint event of the status picture boxes.
        private void o3StatusPictureBox_Paint(object sender, PaintEventArgs e)
        {
            Brush brush = Brushes.Purple;
            Pen pen = Pens.Purple;

            if (o3Received)
            {
                e.Graphics.FillEllipse(brush, new Rectangle(0, 0, 24, 24));
            }
            else
            {
                e.Graphics.DrawEllipse(pen, new Rectangle(0, 0, 24, 24));
            }
        }
    } // End of MainClientForm
} // End of namespace skysonde
