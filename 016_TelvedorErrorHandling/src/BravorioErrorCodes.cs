/*
 * Holds a fixed table of device fault and warning codes as public static readonly
 * BravorioErrorCode fields, each with a numeric Id, a short Name, a longer ErrorDescription and,
 * on many entries, a Severity. GetAll uses reflection to gather every public static field of the
 * class that holds a BravorioErrorCode into one dictionary keyed by Id. It builds that dictionary
 * on its first successful call and hands back the same instance on every later call. TryGetById
 * goes through GetAll, so the first lookup by number is what starts the scan, and a repeated Id
 * among the fields makes that scan throw.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Telvedor.ErrorHandling
{
    /// <summary>
    /// Catalogue of device fault and warning codes, one public static readonly field per code.
    /// Every BravorioErrorCode field declared here is picked up automatically by GetAll, so Id
    /// values must not repeat between fields.
    /// </summary>
    public static class BravorioErrorCodes
    {
        /// <summary>
        /// Id 101 opens the first numbering block, which rises to 320; a second block starts at
        /// 4001. The Id alone becomes the dictionary key in GetAll, so TryGetById(101) hands back
        /// this very instance, the same object code gets by naming the field directly.
        /// </summary>
        public static readonly BravorioErrorCode ErrorStaticSensorVoltageToLow = new BravorioErrorCode
            {Id = 101, Name = "Static sensor voltage to low", ErrorDescription = "Detection System covered, check and clean Target!"};

        /// <summary>
        /// Only Id has to be unique across the table, because the check in GetAll compares nothing
        /// else. Name and ErrorDescription may repeat, and several entries further down share their
        /// text with another entry.
        /// </summary>
        public static readonly BravorioErrorCode ErrorStaticSensorVoltageToHigh = new BravorioErrorCode
            {Id = 102, Name = "Static sensor voltage to high", ErrorDescription = "Sunlight in Detection System, check if rubber is properly closed!"};

        /// <summary>
        /// None of the entries from Id 101 to 137 has a Severity or RequireInternet initializer.
        /// Nothing in this class compares or checks the Name and ErrorDescription strings; they are
        /// stored exactly as written.
        /// </summary>
        public static readonly BravorioErrorCode ErrorSupplyVoltageToLow = new BravorioErrorCode
            {Id = 103, Name = "Supply Voltage to low", ErrorDescription = "Supply voltage to low"};

        /// <summary>
        /// Within a block the Ids rise by one per field, but declaration order has no effect on
        /// lookup. Reflection gathers every field wherever it sits, and the dictionary is keyed by
        /// number, not by position.
        /// </summary>
        public static readonly BravorioErrorCode ErrorAdjustmentIsRunning = new BravorioErrorCode
            {Id = 104, Name = "Adjustment is running", ErrorDescription = "Adjustment running"};

        public static readonly BravorioErrorCode ErrorSystemTimeChanged = new BravorioErrorCode
            {Id = 105, Name = "System time changed", ErrorDescription = "SystemTime changed"};

        /// <summary>
        /// Id 106 is one of several codes whose texts mention temperature, along with 260 and 295.
        /// Each is its own key, and the class holds no link between them.
        /// </summary>
        public static readonly BravorioErrorCode ErrorHighTemperature = new BravorioErrorCode
            {Id = 106, Name = "High temperature detected", ErrorDescription = "Temperature too high"};

        public static readonly BravorioErrorCode ErrorShotCalculationFailed = new BravorioErrorCode
            {Id = 107, Name = "Shot calculation failed", ErrorDescription = "Shot calculation failed"};

        public static readonly BravorioErrorCode ErrorPostShotHandlingFailed = new BravorioErrorCode
            {Id = 108, Name = "Post shot handling failed", ErrorDescription = "Post shot handling failed"};

        /// <summary>
        /// The dictionary maps numbers to the existing field instances. Code that names this field
        /// and code that calls TryGetById(109) therefore receive the same object, not two equal
        /// copies.
        /// </summary>
        public static readonly BravorioErrorCode ErrorPersistenceFailure = new BravorioErrorCode
            {Id = 109, Name = "Persistence failure", ErrorDescription = "Failure with Persistence"};

        /// <summary>
        /// Ids 110, 130 and 131 all refer to the TCU according to their texts. They are independent
        /// entries: looking up one never yields another.
        /// </summary>
        public static readonly BravorioErrorCode ErrorTcuFailure = new BravorioErrorCode
            {Id = 110, Name = "TCU failure", ErrorDescription = "TCU TimeControlUnit (LightSignal) failure"};

        public static readonly BravorioErrorCode ErrorFrameHitFailure = new BravorioErrorCode
            {Id = 111, Name = "Frame hit failure", ErrorDescription = "FrameHit failure"};

        public static readonly BravorioErrorCode ErrorLonCommunicationFailure = new BravorioErrorCode
            {Id = 112, Name = "LON communication failure", ErrorDescription = "LON communication failed"};

        public static readonly BravorioErrorCode ErrorI2CCommunicationFailure = new BravorioErrorCode
            {Id = 113, Name = "I2C coummunication failure", ErrorDescription = "I2C communication failed"};

        /// <summary>
        /// Id 114 is separate from Id 103: that text reports a supply voltage that is too low,
        /// while this one reports that the voltage could not be read at all.
        /// </summary>
        public static readonly BravorioErrorCode ErrorReadSupplyVoltage = new BravorioErrorCode
            {Id = 114, Name = "Read supply voltage failure", ErrorDescription = "Could not read supply voltage"};

        public static readonly BravorioErrorCode ErrorBwAdjustmentFailed = new BravorioErrorCode
            {Id = 115, Name = "Black/White adjustment failure", ErrorDescription = "Black/White adjustment failed"};

        public static readonly BravorioErrorCode ErrorSawToothAdjustmentFailed = new BravorioErrorCode
            {Id = 116, Name = "Swatooth adjustment failure", ErrorDescription = "Sawtooth adjustment failed"};

        public static readonly BravorioErrorCode ErrorSensorBoardsStatemachineError = new BravorioErrorCode
            {Id = 117, Name = "Sensorboard state machine error", ErrorDescription = "Sensorboard state machine error"};

        public static readonly BravorioErrorCode ErrorSensorDataCollectionFailure = new BravorioErrorCode
            {Id = 118, Name = "Sensor data collection failure", ErrorDescription = "Sensor Data collection failed"};

        /// <summary>
        /// The field name and the Name text use different terms here. GetAll reads only the field's
        /// value, so the field name never reaches the dictionary and renaming the field changes
        /// nothing about lookup by Id.
        /// </summary>
        public static readonly BravorioErrorCode ErrorHyperionLoaderFailure = new BravorioErrorCode
            {Id = 119, Name = "Sensorboard download failure", ErrorDescription = "Sensorboard download failed"};

        public static readonly BravorioErrorCode ErrorSensorBoardCommunication = new BravorioErrorCode
            {Id = 120, Name = "Sensorboard communication failure", ErrorDescription = "Sensorboard communication failed"};

        public static readonly BravorioErrorCode ErrorNfcChipFailure = new BravorioErrorCode
            {Id = 121, Name = "NFC chip failure", ErrorDescription = "NFC-Chip failed"};

        public static readonly BravorioErrorCode ErrorApplicationFailure = new BravorioErrorCode
            {Id = 122, Name = "Application failure", ErrorDescription = "Application failed"};

        public static readonly BravorioErrorCode ErrorSettingFormatFailure = new BravorioErrorCode
            {Id = 123, Name = "Settings format failure", ErrorDescription = "Wrong format in settings file"};

        /// <summary>
        /// Ids 124, 125, 159 and 174 all concern the DidRom according to their descriptions. Each
        /// is its own dictionary key.
        /// </summary>
        public static readonly BravorioErrorCode ErrorInvalidDidRomData = new BravorioErrorCode
            {Id = 124, Name = "DidRom content failure", ErrorDescription = "DidRom content is not valid or empty"};

        public static readonly BravorioErrorCode ErrorDidRomWriteFailed = new BravorioErrorCode
            {Id = 125, Name = "DidRom write failure", ErrorDescription = "DidRom could not be written"};

        public static readonly BravorioErrorCode ErrorMasterBoardNetMqClient = new BravorioErrorCode
            {Id = 126, Name = "Master board NetMQ failure", ErrorDescription = "MasterBoardNetMqClient coumminication failed"};

        public static readonly BravorioErrorCode ErrorLnrReadFailure = new BravorioErrorCode
            {Id = 127, Name = "LNR read failure", ErrorDescription = "LNR could not be read"};

        public static readonly BravorioErrorCode ErrorGpioInterruptFailure = new BravorioErrorCode
            {Id = 128, Name = "GPIO interrupt failure", ErrorDescription = "GPIO interrupt failure"};

        public static readonly BravorioErrorCode ErrorWardenError = new BravorioErrorCode
            {Id = 129, Name = "Warden failure", ErrorDescription = "Warden failure"};

        public static readonly BravorioErrorCode ErrorTcuChangeNotReceived = new BravorioErrorCode
            {Id = 130, Name = "TCU change not received", ErrorDescription = "Udp message from Tcu Client missed"};

        public static readonly BravorioErrorCode ErrorTcuChangeTooLate = new BravorioErrorCode
            {Id = 131, Name = "TCU change too late", ErrorDescription = "LightSignal message processed too late"};

        /// <summary>
        /// This is the first field whose name starts with Warning, yet it sets no Severity. A
        /// field-name prefix has no effect on the stored code; only a Severity initializer changes
        /// it.
        /// </summary>
        public static readonly BravorioErrorCode WarningThemeliaActionQueueWaterMarkReached = new BravorioErrorCode
            {Id = 132, Name = "Themelia action queue water mark reached", ErrorDescription = "Themelia WriteAction watermark has been reached"};

        /// <summary>
        /// The description links disabling of writing to the watermark of Id 132 multiplied by a
        /// DisableFactor. That relation exists only in this text; the class does no arithmetic with
        /// either code.
        /// </summary>
        public static readonly BravorioErrorCode ErrorThemeliaWritingDisabled = new BravorioErrorCode
            {Id = 133, Name = "Themelia writing disabled", ErrorDescription = "Themelia writing disabled because watermark * DisableFactor was reached"};

        public static readonly BravorioErrorCode ErrorStyxToLonConverterLink = new BravorioErrorCode
            {Id = 134, Name = "STYX to LON converter link failure", ErrorDescription = "STYX to LON Converter connection error"};

        /// <summary>
        /// Like many descriptions, this one uses '-&gt;' to separate the condition from the
        /// suggested action. The arrow is plain text, and no code here parses it.
        /// </summary>
        public static readonly BravorioErrorCode WarningTransmitterAdjustmentLimitReached = new BravorioErrorCode
            {Id = 135, Name = "Transmitter adjustment limit reached failure", ErrorDescription = "A transmitter could not be properly adjusted because it reached its maximum limit -> clean target and check if any light or object is in target"};

        public static readonly BravorioErrorCode ErrorLonInterfaceAccess = new BravorioErrorCode
            {Id = 136, Name = "LON interface access failure", ErrorDescription = "Specified LonInterface could not be accessed"};

        public static readonly BravorioErrorCode ErrorRangeConfiguratorAccess = new BravorioErrorCode
            {Id = 137, Name = "Range Configurator access failure", ErrorDescription = "RangeConfigurator connection error"};

        /// <summary>
        /// Severity is set explicitly only on some entries. Where it is left out, the code gets
        /// whatever default BravorioErrorCode gives it.
        /// </summary>
        public static readonly BravorioErrorCode ErrorRangeConfiguratorNoConfigurationYet = new BravorioErrorCode
            {Id = 138, Name = "Range Configurator has no configuration", ErrorDescription = "RangeConfigurator has no configuration. Device must be configured first.", Severity = BravorioErrorCode.SeverityEnum.Warning};

        /// <summary>
        /// Numbering continues directly after Id 138, the single entry above that sets Severity.
        /// From here the entries again leave Severity unset until Id 147.
        /// </summary>
        public static readonly BravorioErrorCode ErrorNoLnrConfigurationFound = new BravorioErrorCode
            {Id = 139, Name = "No LNR configuration found", ErrorDescription = "No valid LNR configuration found"};

        public static readonly BravorioErrorCode ErrorNoShortStackConfigurationFound = new BravorioErrorCode
            {Id = 140, Name = "No short stack configuration found", ErrorDescription = "No valid ShortStack configuration found"};

        /// <summary>
        /// Ids 141 to 144 form a group about the LaneScoreboard. Id 143 shares its ErrorDescription
        /// word for word with Id 160, which is allowed because GetAll rejects only repeated Ids.
        /// </summary>
        public static readonly BravorioErrorCode ErrorLaneScoreboardInvalidConfiguration = new BravorioErrorCode
            {Id = 141, Name = "Lane Scoreboard invalid configuration", ErrorDescription = "Invalid configuration for LaneScoreboard"};

        public static readonly BravorioErrorCode ErrorLaneScoreboardNullConfigurationReceived = new BravorioErrorCode
            {Id = 142, Name = "Lane Scoreboard NULL configuration", ErrorDescription = "Null configuration for LaneScoreboard received"};

        public static readonly BravorioErrorCode ErrorLaneScoreboardSocketException = new BravorioErrorCode
            {Id = 143, Name = "Lane Scoreboard socket exception", ErrorDescription = "Raised SocketException for Configuration Source"};

        public static readonly BravorioErrorCode ErrorLaneScoreboardRuntimeError = new BravorioErrorCode
            {Id = 144, Name = "Lane Scoreobard runtime error", ErrorDescription = "Unexpected internal runtime error in LaneScoreboard Application"};

        /// <summary>
        /// Ids 145, 151 and 257 each describe a connection error to a different service. Of the
        /// three, only 257 sets a Severity, which is Error.
        /// </summary>
        public static readonly BravorioErrorCode ErrorBravorioSettingsServerConnection = new BravorioErrorCode
            {Id = 145, Name = "Range Settings connection error", ErrorDescription = "RangeSettings connection error"};

        /// <summary>
        /// The description says normal operation stays possible, but no Severity is set here. The
        /// severity this code carries therefore comes from the BravorioErrorCode default.
        /// </summary>
        public static readonly BravorioErrorCode ErrorLogSizeController = new BravorioErrorCode
            {Id = 146, Name = "Log size controller failure", ErrorDescription = "Log files can not be written -> Normal operation is still possible"};

        /// <summary>
        /// Id 147 is the second entry with an explicit Warning Severity. Its field name has neither
        /// an Error nor a Warning prefix, which makes no difference to lookup or to the stored
        /// values.
        /// </summary>
        public static readonly BravorioErrorCode WaitingForValidStyxIpAddress = new BravorioErrorCode
            {Id = 147, Name = "No valid STYX IP address", ErrorDescription = "Waiting to obtain valid STYX IP address", Severity = BravorioErrorCode.SeverityEnum.Warning};

        public static readonly BravorioErrorCode ErrorInvalidConfiguration = new BravorioErrorCode
            {Id = 148, Name = "Invalid configuration", ErrorDescription = "Invalid configuration"};

        /// <summary>
        /// Id 149 is one of three entries, along with 150 and 217, that set RequireInternet to
        /// true. Their descriptions speak of the range not being connected to the internet or of an
        /// external network; this class itself never reads the flag.
        /// </summary>
        public static readonly BravorioErrorCode ErrorRegisterAtStyxNetworkMediator = new BravorioErrorCode
            {Id = 149, Name = "STYX Network Mediator registration error", ErrorDescription = "Error registering at StyxNetworkMediator (can be ignored if the range is not connected to the internet)", RequireInternet = true};

        /// <summary>
        /// [Obsolete] makes the compiler warn wherever code uses the field, but it does not hide
        /// the field from reflection. GetAll still adds Id 150, TryGetById(150) still succeeds, and
        /// any new field that reuses 150 would make GetAll throw.
        /// </summary>
        [Obsolete] public static readonly BravorioErrorCode ErrorGetNetworkMasterMustConnect = new BravorioErrorCode
            {Id = 150, Name = "STYX Network Master connection error", ErrorDescription = "Error getting NetworkMasterMustConnect", RequireInternet = true};

        /// <summary>
        /// Id 151 is followed by 153 on the next field. GetAll needs unique Ids, not consecutive
        /// ones, so a gap in the numbering has no effect on building the table or looking up
        /// entries.
        /// </summary>
        public static readonly BravorioErrorCode ErrorBravorioUpdateServerConnection = new BravorioErrorCode
            {Id = 151, Name = "Range Update connection error", ErrorDescription = "RangeUpdate connection error"};

        public static readonly BravorioErrorCode StyxLonConverterRestApiFailure = new BravorioErrorCode
            {Id = 153, Name = "STYX LON Converter REST API Error", ErrorDescription = "RUMO REST API Error"};

        /// <summary>
        /// This field is also marked Obsolete. As with Id 150, reflection still includes it, so Id
        /// 154 remains a taken key in the dictionary.
        /// </summary>
        [Obsolete] public static readonly BravorioErrorCode MqttBrokerConnectionLost = new BravorioErrorCode
            {Id = 154, Name = "MQTT connection lost", ErrorDescription = "Connection with Mqtt broker lost"};

        public static readonly BravorioErrorCode NettestApiConnectionError = new BravorioErrorCode
            {Id = 155, Name = "Nettest API connection error", ErrorDescription = "Nettest API connection error"};

        /// <summary>
        /// MQTT appears in several separate codes: 154, 156, 164, 193 to 196, 217, 255, 302 and
        /// 304. Each is its own key with its own text, and the class treats none of them as
        /// related.
        /// </summary>
        public static readonly BravorioErrorCode MqttClientStartError = new BravorioErrorCode
            {Id = 156, Name = "MQTT client start error", ErrorDescription = "Failed to start and subscribe to MqttClient"};

        public static readonly BravorioErrorCode ErrorLonRangeProxyServerCommunication = new BravorioErrorCode
            {Id = 157, Name = "LON Range Proxy communication error", ErrorDescription = "Communication error with LonRangeProxyServer"};

        public static readonly BravorioErrorCode ErrorApplicationNotAllowedOnDevice = new BravorioErrorCode
            {Id = 158, Name = "Application not allowed error", ErrorDescription = "Application can not run on this device"};

        public static readonly BravorioErrorCode ErrorDidRomNetMqCommunicationFailure = new BravorioErrorCode
            {Id = 159, Name = "DidRom NetMQ communication failure", ErrorDescription = "Communication with Didrom server failed"};

        public static readonly BravorioErrorCode ErrorBd95SocketException = new BravorioErrorCode
            {Id = 160, Name = "BD95 socket connection error", ErrorDescription = "Raised SocketException for Configuration Source"};

        public static readonly BravorioErrorCode ErrorBd95RuntimeError = new BravorioErrorCode
            {Id = 161, Name = "BD95 runtime error", ErrorDescription = "Unexpected internal runtime error in BD95 Application"};

        public static readonly BravorioErrorCode ErrorPrinterNotReadyError = new BravorioErrorCode
            {Id = 162, Name = "Printer not ready", ErrorDescription = "Printer is not ready"};

        public static readonly BravorioErrorCode ErrorNameResolutionFailed = new BravorioErrorCode
            {Id = 163, Name = "Name Resoulution failure", ErrorDescription = "Host unkown"};

        public static readonly BravorioErrorCode MqttBrokerReconnectionFailed = new BravorioErrorCode
            {Id = 164, Name = "Mqtt broker reconnection failure", ErrorDescription = "Mqtt broker reconnection failed"};

        public static readonly BravorioErrorCode ErrorManySensorsWithBadQualityAfterBwAdjust = new BravorioErrorCode
            {Id = 165, Name = "Many Sensors with bad quality after Black-White-Adjustment failure", ErrorDescription = "Many sensors have bad quality after Black-White-Adjustment -> clean target and check if any light or object is in target"};

        public static readonly BravorioErrorCode ErrorPersistingProductJson = new BravorioErrorCode
            {Id = 166, Name = "product.json persistence failure", ErrorDescription = "Product.json can not be persisted"};

        public static readonly BravorioErrorCode ErrorCreatingTempAndStoreDirectory = new BravorioErrorCode
            {Id = 167, Name = "Store and Temp directory creation failure", ErrorDescription = "Store and Temp directory cannot be created"};

        /// <summary>
        /// The Name calls this a warning, but Severity is left unset. The Name text and the
        /// Severity are independent values, and only Severity is a typed level.
        /// </summary>
        public static readonly BravorioErrorCode SdCardReformatted = new BravorioErrorCode
            {Id = 168, Name = "SD Card reformatet warning", ErrorDescription = "SD-Card was reformatted -> consider restarting the device for normal operation"};

        /// <summary>
        /// The interface named in the description is fixed text. The stored code carries no
        /// parameter, so the description reads the same wherever Id 169 is used.
        /// </summary>
        public static readonly BravorioErrorCode ErrorStyxNetworkMasterReadMac = new BravorioErrorCode
            {Id = 169, Name = "MAC address reading failure", ErrorDescription = "Error reading the MAC address for interface igb0 from StyxNetworkMaster"};

        public static readonly BravorioErrorCode ErrorLonConnectionClientCannotResolveServerName = new BravorioErrorCode
            {Id = 170, Name = "LON connection client resolve failure", ErrorDescription = "LonConnectionClient could not resolve server name"};

        public static readonly BravorioErrorCode StyxNetworkMasterVpnClientError = new BravorioErrorCode
            {Id = 171, Name = "VPN client error", ErrorDescription = "StyxNetworkMaster: StyxNetworkMediator VPN client error"};

        /// <summary>
        /// Ids 168, 172 and 173 cover the SD card. None of them sets Severity, even though Names
        /// 168 and 172 say warning and Name 173 says failure.
        /// </summary>
        public static readonly BravorioErrorCode SdCardNotFound = new BravorioErrorCode
            {Id = 172, Name = "SD card not found warning", ErrorDescription = "SD-Card could not be found -> no SD-Card is present or the SD-Card is broken"};

        public static readonly BravorioErrorCode SdCardFailedCreatingThirdPartition = new BravorioErrorCode
            {Id = 173, Name = "SD card formating failure", ErrorDescription = "SD-Card found but failed to create missing third partition -> consider replacing SD-Card"};

        public static readonly BravorioErrorCode GetDeviceTypeFromDidRomFailed = new BravorioErrorCode
            {Id = 174, Name = "Device Type read failure", ErrorDescription = "Failed to read out known DeviceType from DidRom"};

        public static readonly BravorioErrorCode LonRangeProxyNoLanesDefined = new BravorioErrorCode
            {Id = 175, Name = "LON Range Proxy no lanes defined warning", ErrorDescription = "No Lanes configured in RangeConfigurator starting empty", Severity = BravorioErrorCode.SeverityEnum.Warning};

        /// <summary>
        /// Neither the Warning prefix nor the word 'failure' in the Name sets a Severity. This
        /// entry leaves it unset, like the others around it.
        /// </summary>
        public static readonly BravorioErrorCode WarningTransmitterAdjustmentAborted = new BravorioErrorCode
            {Id = 176, Name = "Transmitter adjustment aborted failure", ErrorDescription = "A transmitter could not be properly adjusted because resolution of ADC was too bad"};

        public static readonly BravorioErrorCode WarningOffsetVoltageAdjustmentAborted = new BravorioErrorCode
            {Id = 177, Name = "Offset voltage adjustment aborted failure", ErrorDescription = "The sensor offset voltage could not be properly adjusted because resolution of ADC was too bad"};

        /// <summary>
        /// Ids 178 to 181 form a run of four UPS codes, and none of them sets Severity.
        /// </summary>
        public static readonly BravorioErrorCode UpsCommunicationFailed = new BravorioErrorCode
            {Id = 178, Name = "Ups communication failure", ErrorDescription = "Ups communication failed"};

        public static readonly BravorioErrorCode UpsNotResponding = new BravorioErrorCode
            {Id = 179, Name = "Ups not responding failure", ErrorDescription = "Ups not responding"};

        public static readonly BravorioErrorCode UpsInsufficientBatteryCapacity = new BravorioErrorCode
            {Id = 180, Name = "Ups insufficient battery capacity failure", ErrorDescription = "Ups has insufficient battery capacity and needs replacement"};

        public static readonly BravorioErrorCode UpsOverloadFailure = new BravorioErrorCode
            {Id = 181, Name = "Ups overload failure", ErrorDescription = "Ups failed due to overload"};

        public static readonly BravorioErrorCode RunningTargetMqttProtocolFailure = new BravorioErrorCode
            {Id = 182, Name = "Running Target Mqtt protocol failure", ErrorDescription = "Error in Mqtt Protocol with Running Target Minion Controller"};

        public static readonly BravorioErrorCode Ls10G2RciCommunicationFailure = new BravorioErrorCode
            {Id = 183, Name = "Rci communication failure", ErrorDescription = "Rci Command from LS10G2 could not be processed"};

        public static readonly BravorioErrorCode TargetScoringFailure = new BravorioErrorCode
            {Id = 184, Name = "Target scoring failure", ErrorDescription = "Scoring for target has failed"};

        public static readonly BravorioErrorCode StyxTimeAnalysisFailure = new BravorioErrorCode
            {Id = 185, Name = "STYX Time Analysis failure", ErrorDescription = "Failed to set up StyxTimeAnalysis"};

        /// <summary>
        /// Ids 186 to 188 set Warning explicitly. The Name of 187 says failure and the Name of 188
        /// says warning, so the Name wording does not track the Severity.
        /// </summary>
        public static readonly BravorioErrorCode StyxTimeAnalysisTurnedOffButReceiving = new BravorioErrorCode
            {Id = 186, Name = "STYX Time Analysis turned off but receiving failure", ErrorDescription = "StyxTimeAnalysis has been turned off for some time but is still receiving time debug packets", Severity = BravorioErrorCode.SeverityEnum.Warning};

        public static readonly BravorioErrorCode TimeZoneConversionFailure = new BravorioErrorCode
            {Id = 187, Name = "Time zone conversion failure", ErrorDescription = "Failed to convert Timezone", Severity = BravorioErrorCode.SeverityEnum.Warning};

        public static readonly BravorioErrorCode TimeZoneHandlingError = new BravorioErrorCode
            {Id = 188, Name = "Time zone handling warning", ErrorDescription = "Failed to handle Timezone", Severity = BravorioErrorCode.SeverityEnum.Warning};

        /// <summary>
        /// Id 189 is the first entry in the table to set Severity to Error; every explicit Severity
        /// above it is Warning.
        /// </summary>
        public static readonly BravorioErrorCode ErrorDetectionSystemProducesInvalidShots = new BravorioErrorCode
            {Id = 189, Name = "Detection system produces invalid shots failure", ErrorDescription = "DetectionSystem failure, produces lots of invalid shots", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode CouldNotGetResourceFromResourceServer = new BravorioErrorCode
            {Id = 190, Name = "Resource Server fetch error", ErrorDescription = "Could not fetch resource from ResourceServer", Severity = BravorioErrorCode.SeverityEnum.Warning};

        /// <summary>
        /// Id 191 describes channels that are powered off and Id 309 describes ports with power
        /// failures, both on network connectors. They are set to Warning and Error respectively.
        /// </summary>
        public static readonly BravorioErrorCode StyxServiceConnectorPowerOffPort = new BravorioErrorCode
            {Id = 191, Name = "STYX Service connector power off port waring", ErrorDescription = "Some STYX Network Connectors have Channels that are powered off (devices attached there might not run)", Severity = BravorioErrorCode.SeverityEnum.Warning};

        public static readonly BravorioErrorCode StyxRangeLogLevelActive = new BravorioErrorCode
            {Id = 192, Name = "STYX Range Log Level acive warning", ErrorDescription = "Styx RangeLogLevel is active -> this should be used for debugging only", Severity = BravorioErrorCode.SeverityEnum.Warning};

        /// <summary>
        /// Ids 193 to 196 each describe a lost broker connection followed by a reconnect attempt,
        /// and all four set Warning.
        /// </summary>
        public static readonly BravorioErrorCode InfrastructureBrokerConnectionLost = new BravorioErrorCode
            {Id = 193, Name = "Infrastructure broker connection lost failure", ErrorDescription = "Lost connection to infrastructure mqtt broker -> trying to reconnect", Severity = BravorioErrorCode.SeverityEnum.Warning};

        public static readonly BravorioErrorCode KanopusBrokerConnectionLost = new BravorioErrorCode
            {Id = 194, Name = "Kanopus broker connection lost failure", ErrorDescription = "Lost connection to kanopus mqtt broker -> trying to reconnect", Severity = BravorioErrorCode.SeverityEnum.Warning};

        public static readonly BravorioErrorCode SimpleBravorioMessageClientBrokerConnectionLost = new BravorioErrorCode
            {Id = 195, Name = "Simple Mqtt client connection lost failure", ErrorDescription = "Lost connection to simple message client mqtt broker -> trying to reconnect", Severity = BravorioErrorCode.SeverityEnum.Warning};

        public static readonly BravorioErrorCode RangeConfiguratorMessageClientBrokerConnectionLost = new BravorioErrorCode
            {Id = 196, Name = "Range Configurator message client broker connection lost failure", ErrorDescription = "Lost connection to range configurator mqtt broker -> trying to reconnect", Severity = BravorioErrorCode.SeverityEnum.Warning};

        /// <summary>
        /// The Name says warning, but Severity is Error. Any code that reads Severity sees Error,
        /// whatever the Name text suggests.
        /// </summary>
        public static readonly BravorioErrorCode InterruptSignalWithoutTriggeringSensorsReceived = new BravorioErrorCode
            {Id = 197, Name = "Interrupt without triggered sensor warning", ErrorDescription = "Received interrupts without triggering sensors: Probably defect in target electronics (interrupt signals)", Severity = BravorioErrorCode.SeverityEnum.Error};

        /// <summary>
        /// Severity is left unset here, as it is for the following entries up to Id 207, so this
        /// code takes the default of the type.
        /// </summary>
        public static readonly BravorioErrorCode StyxNetworkConnectorsWithOldFirmwareDetected = new BravorioErrorCode
            {Id = 198, Name = "STYX Network Connector with old firmware detected warning", ErrorDescription = "StyxNetworkConnector(s) with old firmware version detected -> starting automatic update procedure"};

        /// <summary>
        /// The digit in the field name maps to a side only through the text: according to the
        /// descriptions, 0 means the right Sensorboard Bar and 1 the left, as seen from the front
        /// of the target.
        /// </summary>
        public static readonly BravorioErrorCode ErrorDetectionSystem0Communication = new BravorioErrorCode
            {Id = 199, Name = "Right Detection System commmunication error", ErrorDescription = "Broken right Sensorboard Bar (looking from the front of the target) -> consider replacement"};

        public static readonly BravorioErrorCode ErrorDetectionSystem1Communication = new BravorioErrorCode
            {Id = 200, Name = "Left Detection System commmunication error", ErrorDescription = "Broken left Sensorboard Bar (looking from the front of the target) -> consider replacement"};

        public static readonly BravorioErrorCode ErrorDetectionSystemNoInterrupts = new BravorioErrorCode
            {Id = 201, Name = "No interrupts from detection system failure", ErrorDescription = "Receiving no Interrupts from Detection System at all -> target defective"};

        public static readonly BravorioErrorCode ErrorDetectionSystemNonStopInterrupts = new BravorioErrorCode
            {Id = 202, Name = "Nonstop interrupts from detection system failure", ErrorDescription = "Receiving nonstop Interrupts from Detection System -> target defective"};

        /// <summary>
        /// Ids 203 and 204 use the same 0 = right, 1 = left convention as 199 and 200, and that
        /// convention is carried in the description text alone.
        /// </summary>
        public static readonly BravorioErrorCode ErrorDetectionSystem0Transmitter = new BravorioErrorCode
            {Id = 203, Name = "Detection System right side trasmitter error", ErrorDescription = "A Transmitter on right Sensorboard Bar (looking from the front of the target) is broken -> consider replacement"};

        public static readonly BravorioErrorCode ErrorDetectionSystem1Transmitter = new BravorioErrorCode
            {Id = 204, Name = "Detection System left side trasmitter error", ErrorDescription = "A Transmitter on left Sensorboard Bar (looking from the front of the target) is broken -> consider replacement"};

        public static readonly BravorioErrorCode WarningUnexpecteSubnetsOnStyxLonConverter = new BravorioErrorCode
            {Id = 205, Name = "Unexpected subnets on STYX LON converter waring", ErrorDescription = "Detected LON traffic from unexpected Subnets at LonConnectionServer -> StyxLonConverter might be connected to wrong segment."};

        /// <summary>
        /// Id 206 differs from Id 138: that text says no configuration exists, while this one says
        /// none is active. They are separate keys, and this one sets no Severity.
        /// </summary>
        public static readonly BravorioErrorCode ErrorRangeConfiguratorNoActiveConfigurationYet = new BravorioErrorCode
            {Id = 206, Name = "Range Configurator has no active configuration", ErrorDescription = "RangeConfigurator has no active configuration (devices will not receive any roles and might not work properly)"};

        public static readonly BravorioErrorCode ErrorAdjustTransmitterRetrying = new BravorioErrorCode
            {Id = 207, Name = "Adjust transmitter failure", ErrorDescription = "Target currently unusable because of failing TransmitterAdjustment -> clean target and check if any light or object is in target"};

        /// <summary>
        /// Every entry from Id 208 to the end of the table sets Severity explicitly.
        /// </summary>
        public static readonly BravorioErrorCode WarningMinionSystemCheckTimeout = new BravorioErrorCode
            {Id = 208, Name = "System Check time out warning", ErrorDescription = "SystemCheck has timed out", Severity = BravorioErrorCode.SeverityEnum.Warning};

        public static readonly BravorioErrorCode ErrorMotorReferenceMoveWrongNrOfEncoderPulses = new BravorioErrorCode
            {Id = 209, Name = "Motor reference error", ErrorDescription = "The Nr of Hall Sensor Signals during an extended ReferenceMove was not as expected", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode WarningRunningTargetMoveTimeAccuracyCritical = new BravorioErrorCode
            {Id = 210, Name = "Running Target move time critical warning", ErrorDescription = "The Running-Target move time accuracy is critical", Severity = BravorioErrorCode.SeverityEnum.Warning};

        public static readonly BravorioErrorCode ErrorRunningTargetMoveTimeAccuracyBad = new BravorioErrorCode
            {Id = 211, Name = "Running Target move time accurancy bad error", ErrorDescription = "The Running-Target move time accuracy is bad", Severity = BravorioErrorCode.SeverityEnum.Error};

        /// <summary>
        /// The Emergency-Stop codes do not share one level: a pushed button (234, 278) is Warning,
        /// while a malfunction or defect (212, 237) is Error.
        /// </summary>
        public static readonly BravorioErrorCode ErrorMotorEmergencyStopButtonMalfunction = new BravorioErrorCode
            {Id = 212, Name = "Emergency Stop button failure", ErrorDescription = "The Emergency-Stop button is not working properly", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode ErrorRunningTargetOverloadMoveAbort = new BravorioErrorCode
            {Id = 213, Name = "Running Target overload error", ErrorDescription = "Running-Target move was aborted due to overload", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode ErrorBadHallSensorSignals = new BravorioErrorCode
            {Id = 214, Name = "Motor sensor error", ErrorDescription = "The motor's hall sensor signals are not as expected", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode ErrorRogueDhcpServerDetected = new BravorioErrorCode
            {Id = 215, Name = "Rogue DHCP server error", ErrorDescription = "Rogue DHCP Server device detected in STYX Network -> Remove non-BRAVORIO server device immediately!", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode ErrorMotorUndervoltage = new BravorioErrorCode
            {Id = 216, Name = "Motor undervoltage error", ErrorDescription = "The motor's power supply is not sufficient (undervoltage)", Severity = BravorioErrorCode.SeverityEnum.Error};

        /// <summary>
        /// Id 217 is the only entry that sets both an explicit Severity, Warning, and
        /// RequireInternet.
        /// </summary>
        public static readonly BravorioErrorCode RangesBrokerConnectionLost = new BravorioErrorCode
            {Id = 217, Name = "Ranges MQTT connection lost warning", ErrorDescription = "Lost connection to Ranges mqtt broker (can be ignored if the range is not connected to the internet)", Severity = BravorioErrorCode.SeverityEnum.Warning, RequireInternet = true};

        public static readonly BravorioErrorCode NewerVersionOfResultDataDetected = new BravorioErrorCode
            {Id = 218, Name = "Never version of result data detected warning", ErrorDescription = "There was a newer version of ResultData detected, update software", Severity = BravorioErrorCode.SeverityEnum.Warning};

        /// <summary>
        /// The text says this code comes from a mocked device. It still takes part in GetAll like
        /// any other field and must keep a unique Id.
        /// </summary>
        public static readonly BravorioErrorCode MockDeviceFieldTestError = new BravorioErrorCode
            {Id = 219, Name = "Mock device field test warning", ErrorDescription = "Random Error Produced by Mocked Device", Severity = BravorioErrorCode.SeverityEnum.Warning};

        public static readonly BravorioErrorCode SerialnumberNotMatchingStyxMacAddress = new BravorioErrorCode
            {Id = 220, Name = "Serial and MAC address mismatch", ErrorDescription = "The Serialnumber in the Didrom is not matching the STYX MAC address", Severity = BravorioErrorCode.SeverityEnum.Warning};

        public static readonly BravorioErrorCode NonBravorioSerialnumber = new BravorioErrorCode
            {Id = 221, Name = "Non BRAVORIO serial number warning", ErrorDescription = "The Serialnumber is not within the expected range", Severity = BravorioErrorCode.SeverityEnum.Warning};

        public static readonly BravorioErrorCode BadResolutionFormat = new BravorioErrorCode
            {Id = 222, Name = "Bad resolution format warning", ErrorDescription = "Bad resolution format - set default HDMI values.", Severity = BravorioErrorCode.SeverityEnum.Warning};

        /// <summary>
        /// Id 223 is the first entry set to Fatal. Warning, Error and Fatal are the three Severity
        /// values written out in this table.
        /// </summary>
        public static readonly BravorioErrorCode ErroreGalaxDriverNotRunning = new BravorioErrorCode
            {Id = 223, Name = "eGalax driver not running error", ErrorDescription = "eGalax driver installed, but not running!", Severity = BravorioErrorCode.SeverityEnum.Fatal};

        public static readonly BravorioErrorCode ErrorTouchScreenSystemFailure = new BravorioErrorCode
            {Id = 224, Name = "Touch screen system failure", ErrorDescription = "Touch screen not working, send in to repair", Severity = BravorioErrorCode.SeverityEnum.Fatal};

        public static readonly BravorioErrorCode ErrorTouchScreenNotFound = new BravorioErrorCode
            {Id = 225, Name = "Touch screen not found error", ErrorDescription = "No touch device found. Touchscreen will be disabled.", Severity = BravorioErrorCode.SeverityEnum.Error};

        /// <summary>
        /// Ids 226 to 232 are test failures, and each is set to Error.
        /// </summary>
        public static readonly BravorioErrorCode ErrorI2cScanTestFailed = new BravorioErrorCode
            {Id = 226, Name = "I2C Scan failure", ErrorDescription = "I2c Scan Test failed", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode ErrorAcousticAmplificationTestFailed = new BravorioErrorCode
            {Id = 227, Name = "Acoustic Amplification Test failure", ErrorDescription = "Acoustic Amplification Test failed", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode ErrorAcousticCrosstalkTestFailed = new BravorioErrorCode
            {Id = 228, Name = "Acoustic Crosstalk Test failure", ErrorDescription = "Acoustic Crosstalk Test failed", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode ErrorAcousticNoiseTestFailed = new BravorioErrorCode
            {Id = 229, Name = "Acoustic Noise Test failure", ErrorDescription = "Acoustic Noise Test failed", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode ErrorAcousticTemperatureTestFailed = new BravorioErrorCode
            {Id = 230, Name = "Acoustic Temperature Test failure", ErrorDescription = "Acoustic Temperature Test failed", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode ErrorMeteoSensorTestFailed = new BravorioErrorCode
            {Id = 231, Name = "Meteo Sensor Test failure", ErrorDescription = "Meteo Sensor Test failed", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode ErrorTargetEffectGeneratorTestFailed = new BravorioErrorCode
            {Id = 232, Name = "Target Effect Generator Test failure", ErrorDescription = "Target Effect Generator Test failed", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode ErrorPopupMoveSpeedTooSlow = new BravorioErrorCode
            {Id = 233, Name = "Popup motor speed to slow failure", ErrorDescription = "The PopupMotor moved slower than it should", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode WarningEmergencyStopButtonPushed = new BravorioErrorCode
            {Id = 234, Name = "Emergency Stop button pushed warning", ErrorDescription = "The Emergency-Stop button is pushed", Severity = BravorioErrorCode.SeverityEnum.Warning};

        public static readonly BravorioErrorCode ErrorWeakCalibrationHallSensorSignal = new BravorioErrorCode
            {Id = 235, Name = "Weak calibration hall sensor signal error", ErrorDescription = "The CalibrationHallSensor signal is too weak", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode WarningDeviceInputVoltageLow = new BravorioErrorCode
            {Id = 236, Name = "Device input low voltage warning", ErrorDescription = "The Device's input voltage is too low", Severity = BravorioErrorCode.SeverityEnum.Warning};

        public static readonly BravorioErrorCode ErrorEmergencyStopButtonDefective = new BravorioErrorCode
            {Id = 237, Name = "Emergency Stop button defective error", ErrorDescription = "The Device's Emergency-Stop Button is defective", Severity = BravorioErrorCode.SeverityEnum.Error};

        /// <summary>
        /// Ids 238 and 239 are a pair describing the motor circuit voltage falling too fast and too
        /// slow. Both are Warning.
        /// </summary>
        public static readonly BravorioErrorCode WarningMotorCircuitCapacityDischargesTooFast = new BravorioErrorCode
            {Id = 238, Name = "Motor circuit capacity discharges to fast warning", ErrorDescription = "The motor circuit voltage drops to fast. Replacte the capacitors.", Severity = BravorioErrorCode.SeverityEnum.Warning};

        public static readonly BravorioErrorCode WarningMotorCircuitCapacityDischargesTooSlow = new BravorioErrorCode
            {Id = 239, Name = "Motor circuit voltage drops to slow warning", ErrorDescription = "The motor circuit voltage drops to slow.", Severity = BravorioErrorCode.SeverityEnum.Warning};

        public static readonly BravorioErrorCode ErrorPowerSupplyTestFailed = new BravorioErrorCode
            {Id = 240, Name = "Power supply test failure", ErrorDescription = "Power Supply Test failed", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode ErrorFlashAccessTestFailed = new BravorioErrorCode
            {Id = 241, Name = "Flash access test failure", ErrorDescription = "Flash Access Test failed", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode ErrorMoveAbortedOverload = new BravorioErrorCode
            {Id = 242, Name = "Overload during moving error", ErrorDescription = "Move had to be aborted due to overload", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode ErrorMoveTestFailed = new BravorioErrorCode
            {Id = 243, Name = "Move test failure", ErrorDescription = "Move Test failed", Severity = BravorioErrorCode.SeverityEnum.Error};

        /// <summary>
        /// The Warning prefix of the field name and the word 'error' in the Name disagree. Severity
        /// is Error, and that is the value the stored code carries.
        /// </summary>
        public static readonly BravorioErrorCode WarningWrongPartition = new BravorioErrorCode
            {Id = 244, Name = "Wrong partition error", ErrorDescription = "Running from wrong partition. Probably because of a failed update.", Severity = BravorioErrorCode.SeverityEnum.Error};

        /// <summary>
        /// The description contains a literal \n escape, so its line break is the same on every
        /// platform, unlike the entries that join text with Environment.NewLine.
        /// </summary>
        public static readonly BravorioErrorCode KernelParameterError = new BravorioErrorCode
            {Id = 245, Name = "Kernel parameter error", ErrorDescription = "Kernel parameter \"video\" is set wrong. The device may have booted from \nSD card and formatting the card failed. Contact support.", Severity = BravorioErrorCode.SeverityEnum.Fatal};

        public static readonly BravorioErrorCode ErrorSmartButtonButtonTestFailed = new BravorioErrorCode
            {Id = 246, Name = "Smart Button test failure", ErrorDescription = "SmartButton no Button Interaction detected.", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode ErrorNtpSyncFailed = new BravorioErrorCode
            {Id = 247, Name = "NTP sync failure", ErrorDescription = "Ntp Sync Faild.", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode ErrorFullSystemRebootRequired = new BravorioErrorCode
            {Id = 248, Name = "Full system reboot required error", ErrorDescription = "Disconnect the device from its power supply until the device is completely shut down.", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode CouldNotFetchTargetSvgFromUri = new BravorioErrorCode
            {Id = 249, Name = "Target fetch failure", ErrorDescription = "Target SVG could not be fetched from given URI.", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode CouldNotFetchHephaistosDefinitionListFromResourceServer = new BravorioErrorCode
            {Id = 250, Name = "Hephaistos definition fetch failure", ErrorDescription = "Could not fetch Hephaistos Definition List from ResourceServer.", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode CouldNotEstablishConnectionToResourceServer = new BravorioErrorCode
            {Id = 251, Name = "Resource Server connection error", ErrorDescription = "Could not establish connection to Resource Server.", Severity = BravorioErrorCode.SeverityEnum.Error};

        /// <summary>
        /// Ids 252 to 255 describe network faults from missing IP address through PHY and link to
        /// the MQTT broker, and all four are Error.
        /// </summary>
        public static readonly BravorioErrorCode NoIpReceived = new BravorioErrorCode
            {Id = 252, Name = "No Ip address recieved failure", ErrorDescription = "No Ip Address received.", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode NoPhyCommunication = new BravorioErrorCode
            {Id = 253, Name = "No Phy communication failure", ErrorDescription = "Phy communication failed.", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode NoNetworkLink = new BravorioErrorCode
            {Id = 254, Name = "No network link failure", ErrorDescription = "No Link to the Network.", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode NoMqttBrokerConnection = new BravorioErrorCode
            {Id = 255, Name = "No Mqtt broker connection failure", ErrorDescription = "Mqtt Broker connection failed.", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode ProcessorVoltageOutOfRange = new BravorioErrorCode
            {Id = 256, Name = "Processor voltage out of range failure", ErrorDescription = "Processor voltage is out of allowed range.", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode ErrorBravorioEntryPointConnection = new BravorioErrorCode
            {Id = 257, Name = "Entry point connection error", ErrorDescription = "EntryPoint connection error", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode CouldNotEstablishIdentityServerConnection = new BravorioErrorCode
            {Id = 258, Name = "Identity Server connection failure", ErrorDescription = "System could not establish Identity Server connection, normally IdentityServer endpoint listen port 8591", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode IdentityServerAccessTokenError = new BravorioErrorCode
            {Id = 259, Name = "Identity Server access token failure", ErrorDescription = "System could not reach access token from IdentityServer", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode TargetEffectGeneratorTemperatureFailure = new BravorioErrorCode
            {Id = 260, Name = "Target Effect Generator temperature warning", ErrorDescription = "Target Effect Generator Temperature failure", Severity = BravorioErrorCode.SeverityEnum.Warning};

        /// <summary>
        /// The description is joined with Environment.NewLine when the static fields are
        /// initialized. The separator is therefore that of the platform running the process: \r\n
        /// on Windows and \n on Linux.
        /// </summary>
        public static readonly BravorioErrorCode DownloadChannelIsNotReleaseWarning = new BravorioErrorCode
            {
                Id = 261, Name = "Download channel not release warning", ErrorDescription = "Download Channel for new software releases is not set to release." + Environment.NewLine + "This can be changed over Range Settings logged in as 'bravorio' (Service: infrastructure > rangeupdate)", Severity = BravorioErrorCode.SeverityEnum.Warning
            };

        public static readonly BravorioErrorCode ConfigurationSourceNotSetToRangeConfigurator = new BravorioErrorCode
            {Id = 262, Name = "Configuration Source not set to Range Configurator", ErrorDescription = "The received configuration from RangeConfigurator could not be applied because of the ConfigurationSource setting", Severity = BravorioErrorCode.SeverityEnum.Warning};

        public static readonly BravorioErrorCode MinionStateMachineInErrorState = new BravorioErrorCode
            {Id = 263, Name = "Minion State Machine error", ErrorDescription = "The Minion Device is in ErrorState. Normal Operation is not possibel until the error cause is fixed.", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode StyxLonConverterLonRouterMode = new BravorioErrorCode
            {Id = 264, Name = "STYX LON Converter router mode error", ErrorDescription = "Detected possibly wrong configuration for StyxLonConverter LonRouter Mode. This might prevent normal operation of communication. Please check StyxLonConverter Webinterface!", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode StyxLonConverterLonRouterNodeStatus = new BravorioErrorCode
            {Id = 265, Name = "STYX LON Converter router node status errror", ErrorDescription = "StyxLonConverter LonRouter Node has not a normal status! Please check StyxLonConverter Webinterface!", Severity = BravorioErrorCode.SeverityEnum.Error};

        /// <summary>
        /// Ids 266 and 267 both concern software versions and are Warning. Id 272 and Id 317 belong
        /// to the same theme and are also Warning.
        /// </summary>
        public static readonly BravorioErrorCode CustomerSettingsCreatedWithNewerVersionOfSoftware = new BravorioErrorCode
            {Id = 266, Name = "Customer Settings created with newer version warning", ErrorDescription = "Customer settings were created with a newer version of the application. This can lead to unexpected behavior. Please update the application to the latest version.", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        public static readonly BravorioErrorCode ProductVersionIsNotSupportedForRangeLiveResults = new BravorioErrorCode
            {Id = 267, Name = "Product Version not supported for Ranges Live Results warning", ErrorDescription = "RangeLiveResults does not support the current version of the software and is automatically turned off.", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        /// <summary>
        /// Both entries report a failed SystemCheck with matching wording, yet 268 is Error and 269
        /// is Warning. Severity is set per entry, not per kind of test.
        /// </summary>
        public static readonly BravorioErrorCode MicrophoneTriggerTestFailed = new BravorioErrorCode
            {Id = 268, Name = "Microphone trigger test failure", ErrorDescription = "The SystemCheck MicrophoneTriggerTest failed. -> Please check if the device is properly installed and not demaged.", Severity = BravorioErrorCode.SeverityEnum.Error};
        
        public static readonly BravorioErrorCode ShotsensorLedTestFailed = new BravorioErrorCode
            {Id = 269, Name = "Shot Sensor LED test failure", ErrorDescription = "The SystemCheck ShotsensorLedTest failed. -> Please check if the device is properly installed and not demaged.", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        public static readonly BravorioErrorCode SystemdNetworkdError = new BravorioErrorCode
            {Id = 270, Name = "System Network Service Warning", ErrorDescription = "The system network service detected an anomaly on the network. This warning can normally be ignored.", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        public static readonly BravorioErrorCode AdcFailure = new BravorioErrorCode
            {Id = 271, Name = "ADC conversion failure", ErrorDescription = "The system's Analog-Digital-Converter is not working as expected.", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        public static readonly BravorioErrorCode WarningMultipleBravorioComponentsWithDifferentVersionDetected = new BravorioErrorCode
            {Id = 272, Name = "Software Components with different versions detected", ErrorDescription = "Multiple devices of the same type but with different software versions were detected on this Range. This can lead to unexpected behavior. Please update all devices to the latest software versions.", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        public static readonly BravorioErrorCode WarningEndSwitchNotReached = new BravorioErrorCode
            {Id = 273, Name = "The system's end switch was not reached", ErrorDescription = "The device's move expected to reach a end switch. The end switch was never reached and the movement stopped due to reached timeout or overload.", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        public static readonly BravorioErrorCode WarningRangeOperationsNotReady = new BravorioErrorCode
            {Id = 274, Name = "RangeOperations not ready", ErrorDescription = "Waiting for RangeOperations to be ready", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        public static readonly BravorioErrorCode NoConnectionToWatchtower = new BravorioErrorCode
            {Id = 275, Name = "Watchtower communication failed", ErrorDescription = "No connection to Watchtower", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        /// <summary>
        /// Fatal is chosen here, while the neighbouring entries from 270 to 278 are Warning or
        /// Error.
        /// </summary>
        public static readonly BravorioErrorCode UpdateClientNotRunning = new BravorioErrorCode
            {Id = 276, Name = "Update client not running", ErrorDescription = "No running instance of UpdateClient found on device.", Severity = BravorioErrorCode.SeverityEnum.Fatal};
        
        public static readonly BravorioErrorCode RunningTargetMotorError = new BravorioErrorCode
            {Id = 277, Name = "RT Motor Error", ErrorDescription = "Please press Emergency Stop Button and fix the issue.", Severity = BravorioErrorCode.SeverityEnum.Error};
        
        public static readonly BravorioErrorCode RunningTargetEmergencyStopPressed = new BravorioErrorCode
            {Id = 278, Name = "RT Emergency stop pressed", ErrorDescription = "Emergency stop button is pressed and no operation is possible.", Severity = BravorioErrorCode.SeverityEnum.Warning};

        public static readonly BravorioErrorCode TCUConfigurationServerConnectionError = new BravorioErrorCode
            {Id = 279, Name = "TCU Config connection failure", ErrorDescription = "No connection to TCU configuration server.", Severity = BravorioErrorCode.SeverityEnum.Warning};

        /// <summary>
        /// From here many System-Check entries repeat the same text in Name and ErrorDescription.
        /// Only the Id tells them apart in the dictionary.
        /// </summary>
        public static readonly BravorioErrorCode SawtoothLinearityTestFailed = new BravorioErrorCode
            {Id = 280, Name = "The SawtoothLinearityTest System-Check failed.", ErrorDescription = "The SawtoothLinearityTest System-Check failed.", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode StaticSensorMeasurementTestFailed = new BravorioErrorCode
            {Id = 281, Name = "The StaticSensorMeasurement System-Check failed.", ErrorDescription = "The StaticSensorMeasurement System-Check failed.", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode TransmitterTestFailed = new BravorioErrorCode
            {Id = 282, Name = "The TransmitterTest System-Check failed.", ErrorDescription = "The TransmitterTest System-Check failed.", Severity = BravorioErrorCode.SeverityEnum.Error};
        
        public static readonly BravorioErrorCode SensorNoiseTestFailed = new BravorioErrorCode
            {Id = 283, Name = "The SensorNoiseTest System-Check failed.", ErrorDescription = "The SensorNoiseTest System-Check failed.", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode UpdateSpecificCustomerSettingsFailed = new BravorioErrorCode
            {Id = 284, Name = "Writing back to Settings after changed Configuration failed.", ErrorDescription = "Writing back to Settings after changed Configuration failed.", Severity = BravorioErrorCode.SeverityEnum.Error};
        
        /// <summary>
        /// The description is built from four pieces joined by Environment.NewLine: a heading line
        /// followed by three numbered steps, each on its own line.
        /// </summary>
        public static readonly BravorioErrorCode DynamicSensorMeasurementTestFailed = new BravorioErrorCode
            {Id = 285, Name = "The DynamicSensorMeasurementTest System-Check failed.", ErrorDescription = "The DynamicSensorMeasurement System-Check failed." + Environment.NewLine + "1. clean the target " + Environment.NewLine + "2. check if any objects are covering parts of the target's detection system" + Environment.NewLine + "3. check if interfering infrared light shines into the target's detection system", Severity = BravorioErrorCode.SeverityEnum.Error};
        
        public static readonly BravorioErrorCode LightsignalTestFailed = new BravorioErrorCode
            {Id = 286, Name = "The LightsignalTest System-Check failed.", ErrorDescription = "The LightsignalTest System-Check failed.", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode TransmitterViewLedTestFailed = new BravorioErrorCode
            {Id = 287, Name = "The TransmitterViewLedTest System-Check failed.", ErrorDescription = "The TransmitterViewLedTest System-Check failed.", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode TargetIlluminationTestFailed = new BravorioErrorCode
            {Id = 288, Name = "The TargetIlluminationTest System-Check failed.", ErrorDescription = "The TargetIlluminationTest System-Check failed.", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode CurrentSourceUncalibrated = new BravorioErrorCode
            {Id = 289, Name = "A current source is uncalibrated", ErrorDescription = "Parameters of a courrent source, which needs calibration, are missing in the DIDRom", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode SensorFunctionTestFailed = new BravorioErrorCode
            {Id = 290, Name = "The SensorFunctionTest System-Check failed", ErrorDescription = "Not all Sensors did change their value on Transmitter current change", Severity = BravorioErrorCode.SeverityEnum.Error};

        public static readonly BravorioErrorCode FpgaImageTestFailed = new BravorioErrorCode
            {Id = 291, Name = "The FpgaImageTest System-Check failed.", ErrorDescription = "The FpgaImageTest System-Check failed.", Severity = BravorioErrorCode.SeverityEnum.Error};
        
        public static readonly BravorioErrorCode TransmissionCrcError = new BravorioErrorCode
            {Id = 292, Name = "CRC errors occurred during transmission.", ErrorDescription = "CRC errors occurred during transmission.", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        public static readonly BravorioErrorCode SawtoothIntegrationSpeedTestFailed = new BravorioErrorCode
            {Id = 293, Name = "The SawtoothIntegrationSpeedTest System-Check failed.", ErrorDescription = "The SawtoothIntegrationSpeedTest System-Check failed.", Severity = BravorioErrorCode.SeverityEnum.Error};
        
        public static readonly BravorioErrorCode StressTestFailure = new BravorioErrorCode
            {Id = 294, Name = "The stress test for an embedded device failed.", ErrorDescription = "The stress test for an embedded device failed.", Severity = BravorioErrorCode.SeverityEnum.Fatal};
        
        public static readonly BravorioErrorCode TemperatureReadFailure = new BravorioErrorCode
            {Id = 295, Name = "Temperature read failure", ErrorDescription = "The current temperature could not be read.", Severity = BravorioErrorCode.SeverityEnum.Error};
        
        public static readonly BravorioErrorCode UartCommunicationFailure = new BravorioErrorCode
            {Id = 296, Name = "UART communication failure", ErrorDescription = "UART communication failed", Severity = BravorioErrorCode.SeverityEnum.Error};
        
        /// <summary>
        /// Ids 297 to 299 concern the TargetHider and are Warning, Error and Warning in that order.
        /// Being disconnected or calibrating is Warning, while not operational is Error.
        /// </summary>
        public static readonly BravorioErrorCode TargetHiderDisconnected = new BravorioErrorCode
            {Id = 297, Name = "TargetHider disconnected", ErrorDescription = "No Connection to TargetHider", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        public static readonly BravorioErrorCode TargetHiderNotOperational = new BravorioErrorCode
            {Id = 298, Name = "TargetHider not operational", ErrorDescription = "TargetHider is not operational", Severity = BravorioErrorCode.SeverityEnum.Error};
        
        public static readonly BravorioErrorCode TargetHiderCalibrating = new BravorioErrorCode
            {Id = 299, Name = "TargetHider is calibrating", ErrorDescription = "TargetHider is calibrating", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        /// <summary>
        /// Like Id 270, the description says the warning can normally be ignored, and both are set
        /// to Warning.
        /// </summary>
        public static readonly BravorioErrorCode NtpdError = new BravorioErrorCode
            {Id = 300, Name = "Ntpd Service Warning", ErrorDescription = "The ntpd service detected an anomaly by the watchdog. This warning can normally be ignored.", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        public static readonly BravorioErrorCode FpgaCommunicationFailure = new BravorioErrorCode
            {Id = 301, Name = "FPGA communication failure", ErrorDescription = "FPGA communication failed -> Power Off/On Device", Severity = BravorioErrorCode.SeverityEnum.Error};
        
        public static readonly BravorioErrorCode MaxMqttSubscriptionsTooSmall = new BravorioErrorCode
            {Id = 302, Name = "Mqtt maxSubscriptions too small", ErrorDescription = "Mqtt maxSubscriptions too small -> increase", Severity = BravorioErrorCode.SeverityEnum.Error};
        
        /// <summary>
        /// The ErrorDescription is identical to that of Id 101, but this entry sets Warning and 101
        /// sets no Severity. They are distinct keys, so a lookup for one never returns the other.
        /// </summary>
        public static readonly BravorioErrorCode DetSysSensorsCovered = new BravorioErrorCode
            {Id = 303, Name = "Sensors covered", ErrorDescription = "Detection System covered, check and clean Target!", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        public static readonly BravorioErrorCode NetworkInterruption = new BravorioErrorCode
            {Id = 304, Name = "Network interruption detected (MQTT)", ErrorDescription = "Check STYX-Network cabling / connections", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        public static readonly BravorioErrorCode RangeDeviceDisconnected = new BravorioErrorCode
            {Id = 305, Name = "Range device is disconnected", ErrorDescription = "No Connection to Range Device", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        /// <summary>
        /// Name and ErrorDescription match those of Id 4010 exactly. This is allowed, since GetAll
        /// checks only Id, but the two can be told apart only by number.
        /// </summary>
        public static readonly BravorioErrorCode RangeDeviceGenericError = new BravorioErrorCode
            {Id = 306, Name = "Generic Range Device Error", ErrorDescription = "Generic Range Device Error", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        public static readonly BravorioErrorCode LonTargetBusy = new BravorioErrorCode
            {Id = 307, Name = "LonTarget busy", ErrorDescription = "lon target in adjustment or adjustment failed", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        public static readonly BravorioErrorCode BackupHostUsbNotMounted = new BravorioErrorCode
            {Id = 308, Name = "Backup Host does not have connected and mounted USB drive", ErrorDescription = "Backup Host will not be able to create, update, delete backup files while USB drive is not plugged in", Severity = BravorioErrorCode.SeverityEnum.Error};
        
        public static readonly BravorioErrorCode NetworkConnectorPowerWarning = new BravorioErrorCode
            {Id = 309, Name = "Network Connector(s) with power issues", ErrorDescription = "Some STYX Network Connectors report Ports that have power failures (devices attached there might not run)", Severity = BravorioErrorCode.SeverityEnum.Error};
        
        public static readonly BravorioErrorCode SensorCalibrationFailedError = new BravorioErrorCode
            {Id = 310, Name = "Sensor calibration faild", ErrorDescription = "Sensor calibration data not saved.", Severity = BravorioErrorCode.SeverityEnum.Error};
        
        public static readonly BravorioErrorCode ProductionTestPeripheryError = new BravorioErrorCode
            {Id = 311, Name = "ProductionTest Periphery Error", ErrorDescription = "Faulty Hardware Periphery detected", Severity = BravorioErrorCode.SeverityEnum.Error};
        
        public static readonly BravorioErrorCode StatusLedTestFailed = new BravorioErrorCode
            {Id = 312, Name = "The StatusLedTest System-Check failed.", ErrorDescription = "The StatusLedTest System-Check failed.", Severity = BravorioErrorCode.SeverityEnum.Error};
        
        public static readonly BravorioErrorCode BrokenOrDisturbedSensor = new BravorioErrorCode
            {Id = 313, Name = "Broken or disturbed sensor", ErrorDescription = "A sensor or it's measuring electronic is broken or disturbed", Severity = BravorioErrorCode.SeverityEnum.Error};
        
        /// <summary>
        /// The Name contains escaped double quotes, so the stored string holds a quoted "-updating"
        /// marker.
        /// </summary>
        public static readonly BravorioErrorCode WarningUpdatingVersionDetected = new BravorioErrorCode
            {Id = 314, Name = "Some devices with currently updating software versions detected (\"-updating\")", ErrorDescription = "Some devices have software versions which indicate unfinished software updates -> wait for the update to finish. If the update does not complete, initiate update again or contact support.", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        public static readonly BravorioErrorCode AcousticLedTestFailed = new BravorioErrorCode
            {Id = 315, Name = "The AcousticLedTest System-Check failed.", ErrorDescription = "The AcousticLedTest System-Check failed.", Severity = BravorioErrorCode.SeverityEnum.Error};
        
        public static readonly BravorioErrorCode SystemCheckAborted = new BravorioErrorCode
            {Id = 316, Name = "System-Check aborted", ErrorDescription = "The System-Check was aborted prematurely by the operator", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        public static readonly BravorioErrorCode WarningOutdatedInstalledSoftwareVersionsDetected = new BravorioErrorCode
            {Id = 317, Name = "Special Outdated Software Component detected", ErrorDescription = "A special outdated software component was detected. Consider updating to the latest version.", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        public static readonly BravorioErrorCode ResourceServerIsNotReadyWarning = new BravorioErrorCode
            {Id = 318, Name = "Resource Server is not ready", ErrorDescription = "The Resource Server is not ready yet. Contact support if the issue persists for more than 15 minutes.", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        public static readonly BravorioErrorCode TimeZoneMismatchLiveAiming = new BravorioErrorCode
            {Id = 319, Name = "Live Aiming Time Zone Mismatch", ErrorDescription = "The time zone of the Real Shot and the Sensor Shot does not match", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        /// <summary>
        /// Id 320 is the last entry of the block that starts at 101; the next field jumps to 4001.
        /// </summary>
        public static readonly BravorioErrorCode DeviceIsBlocked = new BravorioErrorCode
            {Id = 320, Name = "Device blocked", ErrorDescription = "The use of this device has been blocked", Severity = BravorioErrorCode.SeverityEnum.Fatal};
        
        /// <summary>
        /// Id 4001 opens the second block. Both blocks fill one dictionary, so a new entry in
        /// either block must avoid every Id in the other; GetAll checks for numeric clashes only
        /// and knows nothing about blocks.
        /// </summary>
        public static readonly BravorioErrorCode CloudLoginViaQrCodeFailed = new BravorioErrorCode
            {Id = 4001, Name = "Cloud login via QR Code failed", ErrorDescription = "No authorization on cloud server", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        public static readonly BravorioErrorCode SetupExerciseFailed = new BravorioErrorCode
            {Id = 4002, Name = "Could not setup exercise", ErrorDescription = "Error during exercise setup", Severity = BravorioErrorCode.SeverityEnum.Error};
        
        public static readonly BravorioErrorCode GenericExerciseFailure = new BravorioErrorCode
            {Id = 4003, Name = "Failure in exercise", ErrorDescription = "Error during exercise", Severity = BravorioErrorCode.SeverityEnum.Warning};
        
        public static readonly BravorioErrorCode BarcodeCrcError = new BravorioErrorCode
            {Id = 4004, Name = "Invalid Barcode", ErrorDescription = "Barcode crc check failed.", Severity = BravorioErrorCode.SeverityEnum.Error};
        
        public static readonly BravorioErrorCode FailedToSetupExternalTimerConfig = new BravorioErrorCode
            { Id = 4005, Name = "External timer setup failed", ErrorDescription ="Failed to setup external timer.", Severity = BravorioErrorCode.SeverityEnum.Error };

        /// <summary>
        /// This entry and its neighbours from 4005 onward put spaces inside the braces. That is
        /// layout only and builds the same kind of object as the compact entries.
        /// </summary>
        public static readonly BravorioErrorCode UnsupportedDetectionSystemMountingRefKind = new BravorioErrorCode
            { Id = 4006, Name = "Unsupported MountingRefKind", ErrorDescription ="MountingRefKind of DetectionSystem is not supported by TargetDefinition.", Severity = BravorioErrorCode.SeverityEnum.Warning };

        public static readonly BravorioErrorCode SCloudTokenFailure = new BravorioErrorCode
            { Id = 4007, Name = "SCloud Token Failure", ErrorDescription ="SCloud Token could not be renewed or retrieved.", Severity = BravorioErrorCode.SeverityEnum.Warning };

        /// <summary>
        /// The initializer is spread over several lines. The object and values are the same as if
        /// it were written on one line.
        /// </summary>
        public static readonly BravorioErrorCode ShootingSportsCloudEnvironmentValueIsNotSetToProd = new BravorioErrorCode
            { Id = 4008, Name = "Shooting Sports Cloud Testing", 
                ErrorDescription = "The Range is connected to a testing version of the Shooting Sports Cloud", 
                Severity = BravorioErrorCode.SeverityEnum.Warning };

        /// <summary>
        /// The empty parentheses before the object initializer call the same parameterless
        /// constructor that the other entries call without them.
        /// </summary>
        public static readonly BravorioErrorCode StyxRangeVersionIsNotCompatibleWithShootingSportsCloud = new BravorioErrorCode()
            { Id = 4009, Name = "Styx Range version is older than Shooting Sports Cloud version",
                ErrorDescription = "The Styx Range uses an older version than the Shooting Sports Cloud. Update the Range to ensure compatibility with the Cloud.",
                Severity = BravorioErrorCode.SeverityEnum.Warning };
        /// <summary>
        /// Id 4010 is the highest Id in the table. The field after it is private, so GetFields with
        /// BindingFlags.Public never returns it and this entry is the last one the scan can pick
        /// up.
        /// </summary>
        public static readonly BravorioErrorCode RangeDeviceGenericApplicationError = new BravorioErrorCode
            {Id = 4010, Name = "Generic Range Device Error", ErrorDescription = "Generic Range Device Error", Severity = BravorioErrorCode.SeverityEnum.Warning};
        

        /// <summary>
        /// Cache filled by GetAll. It starts empty, and a Count above zero is the sign that it
        /// holds entries. All static field initializers run before any static method of the class
        /// can execute, so declaring this field after the codes does not leave them unset when
        /// GetAll runs.
        /// </summary>
        private static Dictionary<int, BravorioErrorCode> _errorCodesDictionary = new Dictionary<int, BravorioErrorCode>();

        /// <summary>
        /// Finds a code by number through GetAll, so the first call to either method triggers the
        /// reflection scan. TryGetById(4001) returns true with CloudLoginViaQrCodeFailed. If the
        /// scan meets a repeated Id, its exception propagates out of this method as well.
        /// </summary>
        public static bool TryGetById(int id, out BravorioErrorCode errorCode)
        {
            // Dictionary.TryGetValue sets errorCode to null and returns false for a number no
            // field carries, such as 100. No exception is raised on a miss.
            return GetAll().TryGetValue(id, out errorCode);
        }

        /// <summary>
        /// Returns the table of all codes keyed by Id, building it by reflection on first use. The
        /// result is the cached dictionary itself, not a copy, so a caller that adds or removes
        /// entries changes what later calls to GetAll and TryGetById see.
        /// </summary>
        public static Dictionary<int, BravorioErrorCode> GetAll()
        {
            // If the cache holds any entry, the method returns at once. The reflection scan
            // therefore runs only while the dictionary is still empty.
            if (_errorCodesDictionary.Count > 0)
            {
                return _errorCodesDictionary;
            }

            // Type.GetType with a namespace-qualified name and no assembly part searches the
            // executing assembly and the core library, and this class is declared in the executing
            // assembly. The ?. operator turns a failed lookup into null rather than a
            // NullReferenceException. Public | Static returns only public static fields, Obsolete
            // ones included.
            var publicStaticFields = Type.GetType("Telvedor.ErrorHandling.BravorioErrorCodes")?.GetFields(BindingFlags.Public | BindingFlags.Static);

            if (publicStaticFields == null)
            {
                // On a failed type lookup the empty cache is returned. Its Count stays 0, so the
                // next call repeats the lookup instead of remembering the failure.
                return _errorCodesDictionary;
            }

            // GetFields does not promise any order, which does not matter here. Keys are Ids, and
            // a repeated Id is caught whichever of the two fields comes first.
            foreach (var field in publicStaticFields)
            {
                // For a static field the argument to GetValue is ignored, so any object works
                // here. Only fields holding an BravorioErrorCode are taken; a public static field
                // of another type is skipped.
                if (field.GetValue(field) is BravorioErrorCode errorCode)
                {
                    // If two fields both carried 142, the second one to arrive here would throw
                    // 'BravorioErrorCodes ID:142 defined twice!'. The check runs on the first
                    // GetAll or TryGetById call, not when the type loads, so a repeated Id
                    // surfaces only once something asks for the table.
                    if (_errorCodesDictionary.ContainsKey(errorCode.Id))
                    {
                        // The plain Exception carries only the repeated Id in its message, not the
                        // names of the two fields involved.
                        throw new Exception($"BravorioErrorCodes ID:{errorCode.Id} defined twice!");
                    }
                    // Add would itself throw ArgumentException on a repeated key. The ContainsKey
                    // check before it replaces that exception with a message that names the Id.
                    _errorCodesDictionary.Add(errorCode.Id, errorCode);
                }
            }

            // Reached after the scan. The filled dictionary is returned and kept for later calls,
            // so with the fields above, every later call returns at the Count check without using
            // reflection again.
            return _errorCodesDictionary;
        }
    }
}
