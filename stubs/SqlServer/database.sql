-- Stand-in for Microsoft SQL Server: the RMS store database that the report queries read, as a
-- SQLite script loaded into memory when the TDS listener starts.
-- Types are declared with SQL Server names (int, money, float, datetime, bit, nvarchar(n)): the
-- listener returns each column with the SQL Server type of its declaration. An INTEGER PRIMARY
-- KEY is returned as an identity column. Dates are 'yyyy-MM-dd HH:mm:ss' text, written relative
-- to today (local time), so that the reports' default one-month filters find rows.
-- Amounts are given with cents: SQLite keeps a whole amount as an integer and then divides
-- integers as integers, which would change the buyback profit ratios.

-------------------------------------------------------------------------------------------------
-- Reference tables
-------------------------------------------------------------------------------------------------

CREATE TABLE Currency (
    ID INTEGER PRIMARY KEY,
    Code nvarchar(3) NOT NULL,
    Description nvarchar(30),
    ExchangeRate float,
    Symbol nvarchar(5),
    LastUpdated datetime
);

INSERT INTO Currency (ID, Code, Description, ExchangeRate, Symbol, LastUpdated) VALUES
    (1, 'USD', 'US Dollar', 1.0, '$', datetime('now', 'localtime', 'start of day', '-90 days')),
    (2, 'EUR', 'Euro', 0.92, '€', datetime('now', 'localtime', 'start of day', '-90 days')),
    (3, 'GBP', 'Pound Sterling', 0.79, '£', datetime('now', 'localtime', 'start of day', '-90 days'));

CREATE TABLE Department (
    ID INTEGER PRIMARY KEY,
    Code nvarchar(17),
    Name nvarchar(30)
);

INSERT INTO Department (ID, Code, Name) VALUES
    (1, 'HW', 'Hardware'),
    (2, 'EL', 'Electronics'),
    (3, 'JW', 'Jewellery');

CREATE TABLE Category (
    ID INTEGER PRIMARY KEY,
    Code nvarchar(17),
    Name nvarchar(30)
);

INSERT INTO Category (ID, Code, Name) VALUES
    (1, 'TOOLS', 'Power and hand tools'),
    (2, 'PHONES', 'Phones and tablets'),
    (3, 'RINGS', 'Rings'),
    (4, 'CABLES', 'Cables and chargers');

CREATE TABLE ItemTax (
    ID INTEGER PRIMARY KEY,
    Code nvarchar(17),
    Description nvarchar(30),
    Percentage float
);

INSERT INTO ItemTax (ID, Code, Description, Percentage) VALUES
    (1, 'STD', 'Standard rate', 20.0),
    (2, 'RED', 'Reduced rate', 5.0),
    (3, 'ZERO', 'Zero rate', 0.0);

CREATE TABLE ItemClass (
    ID INTEGER PRIMARY KEY,
    ItemLookupCode nvarchar(25),
    Description nvarchar(30),
    ClassType int
);

INSERT INTO ItemClass (ID, ItemLookupCode, Description, ClassType) VALUES
    (1, 'CLS-TSHIRT', 'T-shirt, size and colour', 1),
    (2, 'CLS-BAND', 'Watch band, length', 1);

CREATE TABLE ReasonCode (
    ID INTEGER PRIMARY KEY,
    Code nvarchar(17),
    Description nvarchar(30),
    Type int
);

INSERT INTO ReasonCode (ID, Code, Description, Type) VALUES
    (1, 'DEF', 'Defective', 4),
    (2, 'CHG', 'Changed mind', 4);

CREATE TABLE Customer (
    ID INTEGER PRIMARY KEY,
    AccountNumber nvarchar(20),
    FirstName nvarchar(30),
    LastName nvarchar(50),
    Company nvarchar(50),
    Address nvarchar(50),
    City nvarchar(50),
    State nvarchar(20),
    Zip nvarchar(15),
    PhoneNumber nvarchar(30),
    EmailAddress nvarchar(255)
);

INSERT INTO Customer (ID, AccountNumber, FirstName, LastName, Company, Address, City, State, Zip, PhoneNumber, EmailAddress) VALUES
    (1, 'C1001', 'Jane', 'Roe', NULL, '12 Elm Street', 'Springfield', 'IL', '62701', '555-0101', 'jane.roe@example.com'),
    (2, 'C1002', 'Bob', 'Stone', 'Stone Builders', '4 Quarry Road', 'Springfield', 'IL', '62702', '555-0102', 'bob@stonebuilders.example.com'),
    (3, 'C1003', 'Ann', 'Lee', 'Downtown Branch', '88 Main Street', 'Shelbyville', 'IL', '62565', '555-0103', 'ann.lee@example.com');

CREATE TABLE Cashier (
    ID INTEGER PRIMARY KEY,
    Number nvarchar(9),
    Name nvarchar(50),
    StoreID int
);

INSERT INTO Cashier (ID, Number, Name, StoreID) VALUES
    (1, '100', 'Alice Admin', 1),
    (2, '101', 'Ben Clerk', 1);

CREATE TABLE Register (
    ID INTEGER PRIMARY KEY,
    Number int,
    Description nvarchar(30),
    StoreID int
);

INSERT INTO Register (ID, Number, Description, StoreID) VALUES
    (1, 1, 'Front till', 1),
    (2, 2, 'Back till', 1);

-------------------------------------------------------------------------------------------------
-- Purchasing set-up (POA_*)
-------------------------------------------------------------------------------------------------

CREATE TABLE POA_Purchaser (
    ID INTEGER PRIMARY KEY,
    Code nvarchar(17),
    ExtCode nvarchar(20),
    Name nvarchar(50),
    Telephone nvarchar(30),
    EmailAddress nvarchar(255),
    Inactive bit DEFAULT 0,
    LastUpdated datetime
);

INSERT INTO POA_Purchaser (ID, Code, ExtCode, Name, Telephone, EmailAddress, Inactive, LastUpdated) VALUES
    (1, 'JD', 'P-01', 'John Doe', '555-0201', 'john.doe@store.example.com', 0, datetime('now', 'localtime', 'start of day', '-60 days', '+9 hours')),
    (2, 'MS', 'P-02', 'Mary Smith', '555-0202', 'mary.smith@store.example.com', 0, datetime('now', 'localtime', 'start of day', '-45 days', '+9 hours')),
    (3, 'OLD', 'P-99', 'Former Buyer', NULL, NULL, 1, datetime('now', 'localtime', 'start of day', '-400 days', '+9 hours'));

CREATE TABLE POA_ShipVia (
    ID INTEGER PRIMARY KEY,
    Code nvarchar(17),
    ExtCode nvarchar(20),
    Name nvarchar(50),
    Inactive bit DEFAULT 0
);

INSERT INTO POA_ShipVia (ID, Code, ExtCode, Name, Inactive) VALUES
    (1, 'UPS', 'S-01', 'UPS Ground', 0),
    (2, 'FEDEX', 'S-02', 'FedEx Express', 0),
    (3, 'PICKUP', 'S-03', 'Supplier pick-up', 1);

CREATE TABLE POA_PayTerm (
    ID INTEGER PRIMARY KEY,
    Code nvarchar(17),
    ExtCode nvarchar(20),
    Name nvarchar(50),
    Inactive bit DEFAULT 0
);

INSERT INTO POA_PayTerm (ID, Code, ExtCode, Name, Inactive) VALUES
    (1, 'NET30', 'T-30', 'Net 30 days', 0),
    (2, 'NET60', 'T-60', 'Net 60 days', 0),
    (3, 'COD', 'T-00', 'Cash on delivery', 1);

CREATE TABLE POA_Charge (
    ID INTEGER PRIMARY KEY,
    Code nvarchar(17),
    ExtCode nvarchar(20),
    Description nvarchar(30),
    ExtendedDescription ntext,
    TaxGroupID int,
    Priority int,
    Assignment int,
    Inactive bit DEFAULT 0,
    LastUpdated datetime
);

INSERT INTO POA_Charge (ID, Code, ExtCode, Description, ExtendedDescription, TaxGroupID, Priority, Assignment, Inactive, LastUpdated) VALUES
    (1, 'FREIGHT', 'C-01', 'Freight', 'Carriage charged by the supplier', 1, 1, 1, 0, datetime('now', 'localtime', 'start of day', '-50 days', '+9 hours')),
    (2, 'HANDLING', 'C-02', 'Handling', 'Handling and packing fee', 2, 2, 0, 0, datetime('now', 'localtime', 'start of day', '-50 days', '+9 hours')),
    (3, 'INSURANCE', 'C-03', 'Insurance', NULL, NULL, 3, 0, 1, datetime('now', 'localtime', 'start of day', '-200 days', '+9 hours'));

CREATE TABLE POA_UOM (
    ID INTEGER PRIMARY KEY,
    Code nvarchar(17),
    Description nvarchar(30),
    Quantity float
);

INSERT INTO POA_UOM (ID, Code, Description, Quantity) VALUES
    (1, 'EA', 'Each', 1),
    (2, 'BOX', 'Box of 12', 12),
    (3, 'CASE', 'Case of 50', 50);

-------------------------------------------------------------------------------------------------
-- Suppliers and items
-------------------------------------------------------------------------------------------------

CREATE TABLE Supplier (
    ID INTEGER PRIMARY KEY,
    Code nvarchar(17),
    SupplierName nvarchar(30),
    ContactName nvarchar(30),
    AccountNumber nvarchar(20),
    Address1 nvarchar(30),
    Address2 nvarchar(30),
    City nvarchar(30),
    Zip nvarchar(10),
    State nvarchar(20),
    Country nvarchar(20),
    PhoneNumber nvarchar(30),
    FaxNumber nvarchar(30),
    EmailAddress nvarchar(255),
    WebPageAddress nvarchar(255),
    TaxNumber nvarchar(20),
    CurrencyID int,
    LastUpdated datetime,
    Notes ntext
);

INSERT INTO Supplier (ID, Code, SupplierName, ContactName, AccountNumber, Address1, Address2, City, Zip, State, Country, PhoneNumber, FaxNumber, EmailAddress, WebPageAddress, TaxNumber, CurrencyID, LastUpdated, Notes) VALUES
    (1, 'ACME', 'Acme Tools Ltd', 'Wile Coyote', 'AC-778', '1 Desert Road', NULL, 'Phoenix', '85001', 'AZ', 'USA', '555-0301', '555-0391', 'orders@acme.example.com', 'www.acme.example.com', 'US-11-2233', 1, datetime('now', 'localtime', 'start of day', '-30 days', '+9 hours'), 'Main tool supplier'),
    (2, 'GLOBEX', 'Globex Electronics', 'Hank Scorpio', 'GX-104', '100 Volcano Way', 'Unit 4', 'Cypress Creek', '10115', NULL, 'Germany', '555-0302', NULL, 'sales@globex.example.com', 'www.globex.example.com', 'DE-445566', 2, datetime('now', 'localtime', 'start of day', '-20 days', '+9 hours'), NULL),
    (3, 'INITECH', 'Initech Supplies', 'Bill Lumbergh', 'IN-300', '300 Office Park', NULL, 'Austin', '73301', 'TX', 'USA', '555-0303', '555-0393', 'supply@initech.example.com', NULL, 'US-77-8899', 1, datetime('now', 'localtime', 'start of day', '-10 days', '+9 hours'), 'Jewellery findings'),
    (4, 'UMBRELLA', 'Umbrella Trading', 'Albert Wesker', NULL, '9 Raccoon Street', NULL, 'Raccoon City', '60001', 'IL', 'USA', '555-0304', NULL, NULL, NULL, NULL, 3, datetime('now', 'localtime', 'start of day', '-5 days', '+9 hours'), 'No purchasing set-up yet');

CREATE TABLE POA_Supplier (
    ID INTEGER PRIMARY KEY,
    ExtCode nvarchar(20),
    GroupID int,
    TaxGroupID int,
    MinOrderValue money,
    Inactive bit DEFAULT 0,
    PurchaserID int,
    ShipViaID int,
    PayTermID int
);

INSERT INTO POA_Supplier (ID, ExtCode, GroupID, TaxGroupID, MinOrderValue, Inactive, PurchaserID, ShipViaID, PayTermID) VALUES
    (1, 'V-ACME', 1, 1, 250.50, 0, 1, 1, 1),
    (2, 'V-GLOBEX', 2, 1, 1000.25, 0, 2, 2, 2),
    (3, 'V-INITECH', 1, NULL, NULL, 1, 1, NULL, 1);

CREATE TABLE Item (
    ID INTEGER PRIMARY KEY,
    ItemLookupCode nvarchar(25),
    Description nvarchar(30),
    ExtendedDescription ntext,
    SubDescription1 nvarchar(30),
    SubDescription2 nvarchar(30),
    SubDescription3 nvarchar(30),
    ItemType int DEFAULT 0,
    DepartmentID int,
    CategoryID int,
    SupplierID int,
    TaxID int,
    BinLocation nvarchar(20),
    Cost money,
    LastCost money,
    ReplacementCost money,
    Price money,
    ReorderPoint float,
    RestockLevel float,
    Weight float,
    TareWeight float,
    DoNotOrder bit DEFAULT 0,
    Inactive bit DEFAULT 0,
    Quantity float
);

INSERT INTO Item (ID, ItemLookupCode, Description, ExtendedDescription, SubDescription1, SubDescription2, SubDescription3, ItemType, DepartmentID, CategoryID, SupplierID, TaxID, BinLocation, Cost, LastCost, ReplacementCost, Price, ReorderPoint, RestockLevel, Weight, TareWeight, DoNotOrder, Inactive, Quantity) VALUES
    (1, 'DRILL-100', 'Cordless drill 18V', 'Cordless drill with two batteries', '18V', NULL, NULL, 0, 1, 1, 1, 1, 'A-01', 45.50, 44.75, 46.10, 89.99, 5, 20, 1.8, 0.2, 0, 0, 12),
    (2, 'SAW-200', 'Hand saw 500mm', NULL, '500mm', NULL, NULL, 0, 1, 1, 1, 1, 'A-02', 12.25, 12.40, 12.60, 24.99, 10, 40, 0.6, 0.1, 0, 0, 30),
    (3, 'PHONE-X1', 'Smartphone X1 (used)', 'Second-hand smartphone, bought back', '128GB', NULL, NULL, 0, 2, 2, 2, 1, 'S-01', 310.50, 310.50, 320.75, 499.99, 0, 0, 0.2, 0.05, 1, 0, 2),
    (4, 'CABLE-USB', 'USB-C cable 1m', NULL, '1m', NULL, NULL, 0, 2, 4, 2, 1, 'B-07', 2.10, 2.05, 2.15, 9.99, 50, 200, 0.05, 0.01, 0, 0, 150),
    (5, 'RING-GOLD', 'Gold ring 18k (used)', 'Second-hand ring, bought back', '18k', NULL, NULL, 0, 3, 3, 3, 2, 'J-01', 95.75, 95.75, 101.20, 249.50, 0, 0, 0.01, 0.0, 1, 0, 1),
    (6, 'OLD-ITEM', 'Discontinued lamp', NULL, NULL, NULL, NULL, 0, 1, 1, 1, 1, 'Z-99', 8.40, 8.40, 8.40, 15.99, 0, 0, 1.1, 0.3, 1, 1, 0),
    (7, 'TABLET-T7', 'Tablet T7 (used)', 'Second-hand tablet, bought back', '64GB', NULL, NULL, 0, 2, 2, 2, 1, 'S-02', 120.40, 120.40, 140.30, 219.99, 0, 0, 0.5, 0.1, 1, 0, 2);

CREATE TABLE Alias (
    ID INTEGER PRIMARY KEY,
    ItemID int,
    Alias nvarchar(25)
);

INSERT INTO Alias (ID, ItemID, Alias) VALUES
    (1, 1, 'DRL100'),
    (2, 4, 'USBC1M'),
    (3, 1, 'DRL18V');

CREATE TABLE POA_Item (
    ID INTEGER PRIMARY KEY,
    ExtCode nvarchar(20),
    TaxGroupID int,
    ChildReorder bit,
    UnitOfMeasure int,
    PurchaseUOM int,
    PurchUOMID1 int,
    PurchQtyUOM1 float,
    PurchUOMID2 int,
    PurchQtyUOM2 float,
    PurchUOMID3 int,
    PurchQtyUOM3 float,
    LastUpdated datetime
);

INSERT INTO POA_Item (ID, ExtCode, TaxGroupID, ChildReorder, UnitOfMeasure, PurchaseUOM, PurchUOMID1, PurchQtyUOM1, PurchUOMID2, PurchQtyUOM2, PurchUOMID3, PurchQtyUOM3, LastUpdated) VALUES
    (1, 'ACME-DR18', 2, 0, 1, 1, 1, 1, NULL, NULL, NULL, NULL, datetime('now', 'localtime', 'start of day', '-40 days', '+9 hours')),
    (2, 'ACME-HS500', 1, 0, 1, 2, 1, 1, 2, 12, NULL, NULL, datetime('now', 'localtime', 'start of day', '-40 days', '+9 hours')),
    (4, 'GX-USBC1', -1, 1, 1, 3, 1, 1, 2, 12, 3, 50, datetime('now', 'localtime', 'start of day', '-35 days', '+9 hours'));

CREATE TABLE SupplierList (
    ID INTEGER PRIMARY KEY,
    SupplierID int,
    ItemID int,
    ReorderNumber nvarchar(25),
    Cost money,
    MinimumOrder float,
    MasterPackQuantity float
);

INSERT INTO SupplierList (ID, SupplierID, ItemID, ReorderNumber, Cost, MinimumOrder, MasterPackQuantity) VALUES
    (1, 1, 1, 'ACME-DR18', 45.50, 1, 6),
    (2, 1, 2, 'ACME-HS500', 12.25, 12, 12),
    (3, 2, 4, 'GX-USBC1', 2.10, 50, 50),
    (4, 2, 3, 'GX-PX1', 310.50, 1, 1);

-------------------------------------------------------------------------------------------------
-- Sales: batches, transactions, buyback serials
-------------------------------------------------------------------------------------------------

-- Status: bit 1 set = closed; 0 open, 8 blind closed, 9 closed after a blind close, 1 closed.
CREATE TABLE Batch (
    BatchNumber INTEGER PRIMARY KEY,
    StoreID int,
    RegisterID int,
    Status int,
    OpeningTime datetime,
    ClosingTime datetime,
    OpeningTotal money,
    ClosingTotal money,
    Sales money,
    Returns money,
    Tax money,
    Shipping money,
    PaidOut money,
    Dropped money,
    LayawayPaid money,
    LayawayClosed money,
    PaidOnAccount money,
    PaidToAccount money,
    CustomerDepositMade money,
    CustomerDepositRedeemed money,
    DebitSurcharge money,
    CashBackSurcharge money,
    Vouchers money
);

INSERT INTO Batch (BatchNumber, StoreID, RegisterID, Status, OpeningTime, ClosingTime, OpeningTotal, ClosingTotal, Sales, Returns, Tax, Shipping, PaidOut, Dropped, LayawayPaid, LayawayClosed, PaidOnAccount, PaidToAccount, CustomerDepositMade, CustomerDepositRedeemed, DebitSurcharge, CashBackSurcharge, Vouchers) VALUES
    (101, 1, 1, 9, datetime('now', 'localtime', 'start of day', '-21 days', '+8 hours'), datetime('now', 'localtime', 'start of day', '-14 days', '+18 hours'), 200.00, 1583.75, 1250.50, -380.75, 105.25, 0, 25.50, 500.00, 0, 0, 0, 0, 0, 0, 0, 0, 0),
    (102, 1, 1, 8, datetime('now', 'localtime', 'start of day', '-13 days', '+8 hours'), datetime('now', 'localtime', 'start of day', '-9 days', '+18 hours'), 200.00, 640.10, 520.35, -95.75, 40.50, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0),
    (103, 1, 1, 0, datetime('now', 'localtime', 'start of day', '-8 days', '+8 hours'), NULL, 200.00, 0, 369.97, -120.40, 61.66, 0, 10.25, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0),
    (104, 1, 2, 1, datetime('now', 'localtime', 'start of day', '-5 days', '+8 hours'), datetime('now', 'localtime', 'start of day', '-3 days', '+18 hours'), 150.00, 383.22, 199.90, 0, 33.32, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0),
    (105, 1, 2, 0, datetime('now', 'localtime', 'start of day', '-2 days', '+8 hours'), NULL, 150.00, 0, 0, -199.90, -33.32, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);

CREATE TABLE [Transaction] (
    TransactionNumber INTEGER PRIMARY KEY,
    StoreID int,
    BatchNumber int,
    Time datetime,
    CustomerID int,
    CashierID int,
    Total money,
    SalesTax money,
    Comment nvarchar(255)
);

INSERT INTO [Transaction] (TransactionNumber, StoreID, BatchNumber, Time, CustomerID, CashierID, Total, SalesTax, Comment) VALUES
    (5001, 1, 101, datetime('now', 'localtime', 'start of day', '-20 days', '+10 hours', '+15 minutes'), 1, 1, -200.50, 5.00, 'Buyback'),
    (5002, 1, 101, datetime('now', 'localtime', 'start of day', '-15 days', '+11 hours', '+5 minutes'), 2, 1, -180.25, 4.50, 'Buyback'),
    (5003, 1, 102, datetime('now', 'localtime', 'start of day', '-12 days', '+14 hours', '+40 minutes'), 1, 2, -95.75, 0.00, 'Buyback'),
    (5004, 1, 103, datetime('now', 'localtime', 'start of day', '-8 days', '+9 hours', '+30 minutes'), 3, 2, -120.40, 3.10, 'Buyback'),
    (5005, 1, 103, datetime('now', 'localtime', 'start of day', '-6 days', '+16 hours', '+20 minutes'), 2, 1, 369.97, 61.66, NULL),
    (5006, 1, 104, datetime('now', 'localtime', 'start of day', '-4 days', '+12 hours', '+10 minutes'), 3, 2, 199.90, 33.32, NULL),
    (5007, 1, 105, datetime('now', 'localtime', 'start of day', '-2 days', '+10 hours', '+45 minutes'), 3, 2, -199.90, -33.32, 'Ring returned');

CREATE TABLE TransactionEntry (
    ID INTEGER PRIMARY KEY,
    TransactionNumber int,
    ItemID int,
    Price money,
    FullPrice money,
    Cost money,
    Quantity float,
    SalesTax money,
    ReturnReasonCodeID int,
    Comment nvarchar(255)
);

-- 9001-9004: buybacks (the store buys the serial from a customer); 9005-9008: resales and a return.
INSERT INTO TransactionEntry (ID, TransactionNumber, ItemID, Price, FullPrice, Cost, Quantity, SalesTax, ReturnReasonCodeID, Comment) VALUES
    (9001, 5001, 3, 200.50, 200.50, 200.50, -1, 5.00, NULL, 'SN-PX1-0001'),
    (9002, 5002, 3, 180.25, 180.25, 180.25, -1, 4.50, NULL, 'SN-PX1-0002'),
    (9003, 5003, 5, 95.75, 95.75, 95.75, -1, 0.00, NULL, 'SN-RG-0001'),
    (9004, 5004, 7, 120.40, 120.40, 120.40, -1, 3.10, NULL, 'SN-TB-0001'),
    (9005, 5005, 3, 349.99, 349.99, 200.50, 1, 58.33, NULL, 'SN-PX1-0001'),
    (9006, 5005, 4, 9.99, 9.99, 2.10, 2, 3.33, NULL, NULL),
    (9007, 5006, 5, 199.90, 249.50, 95.75, 1, 33.32, NULL, 'SN-RG-0001'),
    (9008, 5007, 5, 199.90, 249.50, 95.75, -1, 33.32, 1, 'SN-RG-0001');

-- Items taken in as buyback (second-hand) stock.
CREATE TABLE RRBB_Item (
    ID INTEGER PRIMARY KEY,
    ItemID int
);

INSERT INTO RRBB_Item (ID, ItemID) VALUES (1, 3), (2, 5), (3, 7);

-- Status: 0 available, 1 sold, 2 transferred out, other values offline. TransactionEntryID
-- holds the number of the serial's last transaction.
CREATE TABLE RR_SerialEntry (
    ID INTEGER PRIMARY KEY,
    ItemID int,
    SerialNumber nvarchar(50),
    Status int,
    TransactionEntryID int
);

INSERT INTO RR_SerialEntry (ID, ItemID, SerialNumber, Status, TransactionEntryID) VALUES
    (1, 3, 'SN-PX1-0001', 1, 5005),
    (2, 3, 'SN-PX1-0002', 0, 5002),
    (3, 5, 'SN-RG-0001', 0, 5007),
    (4, 7, 'SN-TB-0001', 0, 5004),
    (5, 3, 'SN-PX1-0003', 2, NULL),
    (6, 7, 'SN-TB-0002', 3, NULL),
    (7, 1, 'SN-DR-0001', 0, NULL);

-- Buyback cost and resale price of a serial; TransactionEntryID is the buyback entry.
CREATE TABLE RRBB_ItemSerialProperties (
    ID INTEGER PRIMARY KEY,
    RRSerialID int,
    ActualCost money,
    ReSalePrice money,
    Notes nvarchar(255),
    TransactionEntryID int
);

INSERT INTO RRBB_ItemSerialProperties (ID, RRSerialID, ActualCost, ReSalePrice, Notes, TransactionEntryID) VALUES
    (1, 1, 200.50, 349.99, 'Good condition', 9001),
    (2, 2, 180.25, 329.99, 'Scratched screen', 9002),
    (3, 3, 95.75, 199.90, '18k gold, resized', 9003),
    (4, 4, 120.40, 219.99, NULL, 9004),
    (5, 6, 110.10, 199.99, 'Sent for repair', NULL);

-- ReferenceType 1: the serial was sold or returned in the entry TEID; 2: bought back.
CREATE TABLE RR_SerialHistory (
    ID INTEGER PRIMARY KEY,
    SerialEntryID int,
    TEID int,
    ReferenceType int,
    Date datetime
);

INSERT INTO RR_SerialHistory (ID, SerialEntryID, TEID, ReferenceType, Date) VALUES
    (1, 1, 9001, 2, datetime('now', 'localtime', 'start of day', '-20 days', '+10 hours', '+15 minutes')),
    (2, 2, 9002, 2, datetime('now', 'localtime', 'start of day', '-15 days', '+11 hours', '+5 minutes')),
    (3, 3, 9003, 2, datetime('now', 'localtime', 'start of day', '-12 days', '+14 hours', '+40 minutes')),
    (4, 4, 9004, 2, datetime('now', 'localtime', 'start of day', '-8 days', '+9 hours', '+30 minutes')),
    (5, 1, 9005, 1, datetime('now', 'localtime', 'start of day', '-6 days', '+16 hours', '+20 minutes')),
    (6, 3, 9007, 1, datetime('now', 'localtime', 'start of day', '-4 days', '+12 hours', '+10 minutes')),
    (7, 3, 9008, 1, datetime('now', 'localtime', 'start of day', '-2 days', '+10 hours', '+45 minutes'));

CREATE VIEW pop_RRBBItemsVw AS
    SELECT Item.ID, Item.ItemLookupCode, Item.Description
    FROM Item INNER JOIN RRBB_Item ON RRBB_Item.ItemID = Item.ID;

CREATE VIEW pop_RRBBTransaction AS
    SELECT DISTINCT TransactionEntry.TransactionNumber
    FROM TransactionEntry INNER JOIN RRBB_Item ON RRBB_Item.ItemID = TransactionEntry.ItemID;

-------------------------------------------------------------------------------------------------
-- Purchase orders and transfers (POD_Order: DocType 0 purchase order, 2 transfer in,
-- 3 transfer out; Status 0 new, 1 open, 2 closed; DelStatus 0 none received, 3 part, 5 all)
-------------------------------------------------------------------------------------------------

CREATE TABLE POD_Order (
    ID INTEGER PRIMARY KEY,
    StoreID int,
    DocType int,
    DocSource int,
    DocOption int,
    Number nvarchar(20),
    Status int,
    DelStatus int,
    InvStatus int,
    AllocationID int,
    SupplierID int,
    SupplierTaxID int,
    DateCreated datetime,
    OrderDate datetime,
    RequiredDate datetime,
    DatePlaced datetime,
    LocationType int,
    LocationID int,
    Reference nvarchar(50),
    AddrTo nvarchar(255),
    ShipTo nvarchar(255),
    PurchaserID int,
    Requisitioner nvarchar(50),
    ShipViaID int,
    FOBPoint nvarchar(30),
    Freight money,
    PayTermID int,
    CurrencyID int,
    ExchangeRate float,
    InvDiscMode int,
    InvDiscValue money,
    Comment nvarchar(255),
    ExternalDocNo nvarchar(30),
    SupplierDocNo nvarchar(30),
    TotalAmount money,
    TotalTax money
);

INSERT INTO POD_Order (ID, StoreID, DocType, DocSource, DocOption, Number, Status, DelStatus, InvStatus, AllocationID, SupplierID, SupplierTaxID, DateCreated, OrderDate, RequiredDate, DatePlaced, LocationType, LocationID, Reference, AddrTo, ShipTo, PurchaserID, Requisitioner, ShipViaID, FOBPoint, Freight, PayTermID, CurrencyID, ExchangeRate, InvDiscMode, InvDiscValue, Comment, ExternalDocNo, SupplierDocNo, TotalAmount, TotalTax) VALUES
    (1, 1, 0, 0, 0, 'PO-0001', 1, 0, 0, 0, 1, 0, datetime('now', 'localtime', 'start of day', '-21 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-20 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-5 days'), datetime('now', 'localtime', 'start of day', '-19 days', '+10 hours'), 0, 0, 'Spring restock', 'Acme Tools Ltd, 1 Desert Road, Phoenix', 'Main store, 10 Market Square', 1, 'Tom', 1, 'Phoenix', 25.50, 1, 1, 1.0, 0, 0, 'Urgent: drills sold out', 'EXT-1001', 'ACM-Q-881', 774.40, 154.88),
    (2, 1, 0, 0, 0, 'PO-0002', 1, 3, 3, 0, 2, 0, datetime('now', 'localtime', 'start of day', '-18 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-18 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-12 days'), datetime('now', 'localtime', 'start of day', '-17 days', '+11 hours'), 0, 0, 'Phones and cables', 'Globex Electronics, 100 Volcano Way', 'Main store, 10 Market Square', 2, 'Sue', 2, 'Cypress Creek', 40.25, 2, 2, 0.92, 1, 15.50, NULL, 'EXT-1002', 'GX-SO-5521', 1919.50, 383.90),
    (3, 1, 0, 0, 0, 'PO-0003', 2, 5, 5, 0, 1, 0, datetime('now', 'localtime', 'start of day', '-25 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-25 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-15 days'), datetime('now', 'localtime', 'start of day', '-24 days', '+9 hours'), 0, 0, 'Drill top-up', 'Acme Tools Ltd, 1 Desert Road, Phoenix', 'Main store, 10 Market Square', 1, 'Tom', 1, 'Phoenix', 0, 1, 1, 1.0, 0, 0, 'Closed after full receipt', 'EXT-1003', 'ACM-Q-870', 236.25, 47.25),
    (4, 1, 0, 0, 0, 'PO-0004', 1, 0, 0, 0, 3, 0, datetime('now', 'localtime', 'start of day', '-3 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-3 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '+10 days'), datetime('now', 'localtime', 'start of day', '-3 days', '+12 hours'), 1, 2, 'Drop-ship to customer', 'Initech Supplies, 300 Office Park, Austin', 'Bob Stone, 4 Quarry Road, Springfield', 1, 'Bob', 2, 'Austin', 12.75, 1, 1, 1.0, 0, 0, 'Deliver to the customer', 'EXT-1004', NULL, 387.40, 77.48),
    (5, 1, 0, 0, 0, 'PO-0005', 1, 5, 0, 0, 2, 0, datetime('now', 'localtime', 'start of day', '-10 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-10 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-7 days'), datetime('now', 'localtime', 'start of day', '-10 days', '+15 hours'), 0, 0, 'Cables', 'Globex Electronics, 100 Volcano Way', 'Main store, 10 Market Square', 2, 'Sue', 2, 'Cypress Creek', 0, 2, 2, 0.92, 0, 0, 'Received, awaiting invoice', 'EXT-1005', 'GX-SO-5530', 102.50, 20.50),
    (6, 1, 0, 0, 0, 'PO-0006', 0, 0, 0, 0, 1, 0, datetime('now', 'localtime', 'start of day', '-1 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-1 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '+5 days'), NULL, 0, 0, 'Draft', 'Acme Tools Ltd, 1 Desert Road, Phoenix', 'Main store, 10 Market Square', 1, NULL, 1, NULL, 0, 1, 1, 1.0, 0, 0, NULL, NULL, NULL, 136.50, 27.30),
    (7, 1, 0, 0, 0, 'PO-0007', 1, 0, 0, 0, 1, 0, datetime('now', 'localtime', 'start of day', '-60 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-60 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-45 days'), datetime('now', 'localtime', 'start of day', '-59 days', '+9 hours'), 0, 0, 'Old saw order', 'Acme Tools Ltd, 1 Desert Road, Phoenix', 'Main store, 10 Market Square', 1, 'Tom', 1, 'Phoenix', 0, 1, 1, 1.0, 0, 0, 'Supplier chased twice', 'EXT-0950', NULL, 74.40, 14.88),
    (8, 1, 2, 1, 0, 'TI-0001', 1, 0, 0, 0, NULL, 0, datetime('now', 'localtime', 'start of day', '-9 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-9 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-2 days'), datetime('now', 'localtime', 'start of day', '-9 days', '+10 hours'), 0, 0, 'From warehouse', 'Central warehouse', 'Main store, 10 Market Square', 1, NULL, NULL, NULL, 0, NULL, 1, 1.0, 0, 0, 'Transfer in from the warehouse', NULL, NULL, 133.00, 0),
    (9, 1, 2, 1, 0, 'TI-0002', 2, 5, 0, 0, NULL, 0, datetime('now', 'localtime', 'start of day', '-14 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-14 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-12 days'), datetime('now', 'localtime', 'start of day', '-14 days', '+10 hours'), 0, 0, 'From warehouse', 'Central warehouse', 'Main store, 10 Market Square', 2, NULL, NULL, NULL, 0, NULL, 1, 1.0, 0, 0, NULL, NULL, NULL, 49.00, 0),
    (10, 1, 3, 1, 0, 'TO-0001', 1, 0, 0, 0, NULL, 0, datetime('now', 'localtime', 'start of day', '-7 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-7 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-1 days'), datetime('now', 'localtime', 'start of day', '-7 days', '+11 hours'), 1, 3, 'To branch', 'Main store', 'Ann Lee, Downtown Branch, 88 Main Street', 2, NULL, 1, NULL, 0, NULL, 1, 1.0, 0, 0, 'Transfer out to the branch', NULL, NULL, 21.00, 0),
    (11, 1, 3, 1, 0, 'TO-0002', 2, 5, 0, 0, NULL, 0, datetime('now', 'localtime', 'start of day', '-16 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-16 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-15 days'), datetime('now', 'localtime', 'start of day', '-16 days', '+10 hours'), 0, 0, 'Return to warehouse', 'Main store', 'Central warehouse', 1, NULL, NULL, NULL, 0, NULL, 1, 1.0, 0, 0, NULL, NULL, NULL, 45.50, 0);

-- LineType 0 is an ordered line, 1 a text line; EntryType 1 item class, 2 item, 3 charge.
CREATE TABLE POD_OrderEntry (
    ID INTEGER PRIMARY KEY,
    OrderID int,
    LineType int,
    LineNumber int,
    EntryType int,
    EntryID int,
    ItemTaxID int,
    OrderNumber nvarchar(25),
    Description nvarchar(255),
    UOMID int,
    Quantity float,
    QtyReceived float,
    QtyToReceive float,
    QtyInvoiced float,
    QtyToInvoice float,
    QtyPerUOM float,
    UnitCost money,
    LineDiscRate float,
    Comment nvarchar(255),
    SerialNumber nvarchar(50),
    LotNumber nvarchar(50)
);

INSERT INTO POD_OrderEntry (ID, OrderID, LineType, LineNumber, EntryType, EntryID, ItemTaxID, OrderNumber, Description, UOMID, Quantity, QtyReceived, QtyToReceive, QtyInvoiced, QtyToInvoice, QtyPerUOM, UnitCost, LineDiscRate, Comment, SerialNumber, LotNumber) VALUES
    (1, 1, 0, 1, 2, 1, 1, 'ACME-DR18', 'Cordless drill 18V', 1, 10, 0, 10, 0, 0, 1, 45.50, 0, NULL, NULL, NULL),
    (2, 1, 0, 2, 2, 2, 1, 'ACME-HS500', 'Hand saw 500mm', 2, 2, 0, 2, 0, 0, 12, 146.95, 5.0, 'Two boxes', NULL, NULL),
    (3, 1, 0, 3, 3, 1, 1, NULL, 'Freight', NULL, 1, 0, 1, 0, 0, 1, 25.50, 0, NULL, NULL, NULL),
    (4, 2, 0, 1, 2, 4, 1, 'GX-USBC1', 'USB-C cable 1m', 1, 100, 60, 40, 60, 0, 1, 2.10, 0, NULL, NULL, NULL),
    (5, 2, 0, 2, 1, 1, 1, NULL, 'T-shirt, size and colour', 1, 20, 0, 20, 0, 0, 1, 7.35, 0, 'Mixed sizes', NULL, NULL),
    (6, 2, 0, 3, 2, 3, 1, 'GX-PX1', 'Smartphone X1', 1, 5, 2, 3, 2, 0, 1, 310.50, 2.5, NULL, 'SN-PX1-0003', NULL),
    (7, 2, 1, 4, 0, 0, NULL, NULL, 'Deliver to the back door', NULL, 0, 0, 0, 0, 0, 0, 0, 0, NULL, NULL, NULL),
    (8, 3, 0, 1, 2, 1, 1, 'ACME-DR18', 'Cordless drill 18V', 1, 5, 5, 0, 5, 0, 1, 44.75, 0, NULL, NULL, 'LOT-A17'),
    (9, 3, 0, 2, 3, 2, 2, NULL, 'Handling', NULL, 1, 1, 0, 1, 0, 1, 12.50, 0, NULL, NULL, NULL),
    (10, 4, 0, 1, 2, 2, 1, 'ACME-HS500', 'Hand saw 500mm', 1, 12, 0, 12, 0, 0, 1, 12.25, 0, NULL, NULL, NULL),
    (11, 4, 0, 2, 1, 2, 1, NULL, 'Watch band, length', 1, 4, 0, 4, 0, 0, 1, 60.10, 0, NULL, NULL, NULL),
    (12, 5, 0, 1, 2, 4, 1, 'GX-USBC1', 'USB-C cable 1m', 3, 1, 1, 0, 0, 1, 50, 102.50, 0, 'One case', NULL, NULL),
    (13, 6, 0, 1, 2, 1, 1, 'ACME-DR18', 'Cordless drill 18V', 1, 3, 0, 3, 0, 0, 1, 45.50, 0, NULL, NULL, NULL),
    (14, 7, 0, 1, 2, 2, 1, 'ACME-HS500', 'Hand saw 500mm', 1, 6, 0, 6, 0, 0, 1, 12.40, 0, NULL, NULL, NULL),
    (15, 8, 0, 1, 2, 1, 1, NULL, 'Cordless drill 18V', 1, 2, 0, 2, 0, 0, 1, 45.50, 0, NULL, NULL, NULL),
    (16, 8, 0, 2, 2, 4, 1, NULL, 'USB-C cable 1m', 1, 20, 0, 20, 0, 0, 1, 2.10, 0, NULL, NULL, NULL),
    (17, 9, 0, 1, 2, 2, 1, NULL, 'Hand saw 500mm', 1, 4, 4, 0, 0, 0, 1, 12.25, 0, NULL, NULL, NULL),
    (18, 10, 0, 1, 2, 4, 1, NULL, 'USB-C cable 1m', 1, 10, 0, 10, 0, 0, 1, 2.10, 0, NULL, NULL, NULL),
    (19, 11, 0, 1, 2, 1, 1, NULL, 'Cordless drill 18V', 1, 1, 1, 0, 0, 0, 1, 45.50, 0, NULL, NULL, NULL);

-- One row per order line with its order's header columns.
CREATE VIEW POD_OrderEntryVw AS
    SELECT E.ID, E.OrderID, O.Number, O.StoreID, O.DocType, O.DocSource, O.DocOption, O.Status, O.DelStatus,
           O.InvStatus, O.AllocationID, O.SupplierID, O.SupplierTaxID, O.DateCreated, O.OrderDate, O.RequiredDate,
           O.DatePlaced, O.LocationType, O.LocationID, O.Reference, O.AddrTo, O.ShipTo, O.PurchaserID,
           O.Requisitioner, O.ShipViaID, O.FOBPoint, O.Freight, O.PayTermID, O.CurrencyID, O.ExchangeRate,
           O.InvDiscMode, O.InvDiscValue, O.ExternalDocNo, O.SupplierDocNo,
           E.LineType, E.LineNumber, E.EntryType, E.EntryID, E.ItemTaxID, E.OrderNumber, E.Description, E.UOMID,
           E.Quantity, E.QtyReceived, E.QtyToReceive, E.QtyInvoiced, E.QtyToInvoice, E.QtyPerUOM, E.UnitCost,
           E.LineDiscRate, E.Comment, E.SerialNumber, E.LotNumber
    FROM POD_OrderEntry E INNER JOIN POD_Order O ON E.OrderID = O.ID;

-------------------------------------------------------------------------------------------------
-- Receipts (POD_Receipt: DocType as the order's; Status 1 posted)
-------------------------------------------------------------------------------------------------

CREATE TABLE POD_Receipt (
    ID INTEGER PRIMARY KEY,
    StoreID int,
    DocType int,
    DocOption int,
    Number nvarchar(20),
    Status int,
    OrderID int,
    SupplierID int,
    UserID int,
    DatePosted datetime,
    OrderDate datetime,
    RequiredDate datetime,
    LocationType int,
    LocationID int,
    Reference nvarchar(50),
    AddrTo nvarchar(255),
    ShipTo nvarchar(255),
    PurchaserID int,
    Requisitioner nvarchar(50),
    ShipViaID int,
    FOBPoint nvarchar(30),
    Freight money,
    ExternalDocNo nvarchar(30),
    SupplierDocNo nvarchar(30),
    SupplierDelNo nvarchar(30),
    SupplierDelDate datetime,
    PostingComment nvarchar(255),
    CurrencyID int,
    ExchangeRate float,
    InvDiscValue money,
    TotalAmount money
);

INSERT INTO POD_Receipt (ID, StoreID, DocType, DocOption, Number, Status, OrderID, SupplierID, UserID, DatePosted, OrderDate, RequiredDate, LocationType, LocationID, Reference, AddrTo, ShipTo, PurchaserID, Requisitioner, ShipViaID, FOBPoint, Freight, ExternalDocNo, SupplierDocNo, SupplierDelNo, SupplierDelDate, PostingComment, CurrencyID, ExchangeRate, InvDiscValue, TotalAmount) VALUES
    (1, 1, 0, 0, 'RC-0001', 1, 2, 2, 1, datetime('now', 'localtime', 'start of day', '-8 days', '+14 hours'), datetime('now', 'localtime', 'start of day', '-18 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-12 days'), 0, 0, 'Phones and cables', 'Globex Electronics, 100 Volcano Way', 'Main store, 10 Market Square', 2, 'Sue', 2, 'Cypress Creek', 40.25, 'EXT-1002', 'GX-SO-5521', 'GX-DN-301', datetime('now', 'localtime', 'start of day', '-9 days'), 'Part delivery', 2, 0.92, 0, 747.00),
    (2, 1, 0, 0, 'RC-0002', 1, 3, 1, 2, datetime('now', 'localtime', 'start of day', '-13 days', '+11 hours'), datetime('now', 'localtime', 'start of day', '-25 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-15 days'), 0, 0, 'Drill top-up', 'Acme Tools Ltd, 1 Desert Road, Phoenix', 'Main store, 10 Market Square', 1, 'Tom', 1, 'Phoenix', 0, 'EXT-1003', 'ACM-Q-870', 'ACM-DN-77', datetime('now', 'localtime', 'start of day', '-13 days'), NULL, 1, 1.0, 0, 236.25),
    (3, 1, 0, 0, 'RC-0003', 1, 5, 2, 1, datetime('now', 'localtime', 'start of day', '-6 days', '+10 hours'), datetime('now', 'localtime', 'start of day', '-10 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-7 days'), 0, 0, 'Cables', 'Globex Electronics, 100 Volcano Way', 'Main store, 10 Market Square', 2, 'Sue', 2, 'Cypress Creek', 0, 'EXT-1005', 'GX-SO-5530', 'GX-DN-315', datetime('now', 'localtime', 'start of day', '-6 days'), NULL, 2, 0.92, 0, 102.50),
    (4, 1, 2, 0, 'RC-0004', 1, 9, NULL, 2, datetime('now', 'localtime', 'start of day', '-12 days', '+15 hours'), datetime('now', 'localtime', 'start of day', '-14 days', '+9 hours'), datetime('now', 'localtime', 'start of day', '-12 days'), 0, 0, 'From warehouse', 'Central warehouse', 'Main store, 10 Market Square', 2, NULL, NULL, NULL, 0, NULL, NULL, NULL, NULL, 'Transfer received', 1, 1.0, 0, 49.00);

CREATE TABLE POD_ReceiptEntry (
    ID INTEGER PRIMARY KEY,
    ReceiptID int,
    OrderEntryID int,
    LineNumber int,
    EntryType int,
    EntryID int,
    ItemTaxID int,
    OrderNumber nvarchar(25),
    Description nvarchar(255),
    UOMID int,
    Quantity float,
    QtyInvoiced float,
    QtyPerUOM float,
    UnitCost money,
    LineDiscRate float,
    UnitCostRMS money,
    UnitCostInv money,
    InventoryOfflineID int,
    Comment nvarchar(255),
    Correction bit DEFAULT 0
);

INSERT INTO POD_ReceiptEntry (ID, ReceiptID, OrderEntryID, LineNumber, EntryType, EntryID, ItemTaxID, OrderNumber, Description, UOMID, Quantity, QtyInvoiced, QtyPerUOM, UnitCost, LineDiscRate, UnitCostRMS, UnitCostInv, InventoryOfflineID, Comment, Correction) VALUES
    (1, 1, 4, 1, 2, 4, 1, 'GX-USBC1', 'USB-C cable 1m', 1, 60, 60, 1, 2.10, 0, 2.10, 2.15, 0, NULL, 0),
    (2, 1, 6, 2, 2, 3, 1, 'GX-PX1', 'Smartphone X1', 1, 2, 2, 1, 310.50, 2.5, 302.74, 305.00, 0, 'One box dented', 0),
    (3, 2, 8, 1, 2, 1, 1, 'ACME-DR18', 'Cordless drill 18V', 1, 5, 5, 1, 44.75, 0, 44.75, 44.75, 0, NULL, 0),
    (4, 2, 9, 2, 3, 2, 2, NULL, 'Handling', NULL, 1, 1, 1, 12.50, 0, 12.50, 13.10, 0, NULL, 0),
    (5, 3, 12, 1, 2, 4, 1, 'GX-USBC1', 'USB-C cable 1m', 3, 1, 0, 50, 102.50, 0, 2.05, 0, 0, NULL, 0),
    (6, 4, 17, 1, 2, 2, 1, NULL, 'Hand saw 500mm', 1, 4, 0, 1, 12.25, 0, 12.25, 0, 0, NULL, 0);

-- One row per receipt line with its receipt's header columns.
CREATE VIEW POD_ReceiptEntryVw AS
    SELECT E.ID, E.ReceiptID, R.Number, R.StoreID, R.DocType, R.DocOption, R.Status, R.OrderID, R.SupplierID,
           R.UserID, R.DatePosted, R.OrderDate, R.RequiredDate, R.LocationType, R.LocationID, R.Reference,
           R.AddrTo, R.ShipTo, R.PurchaserID, R.Requisitioner, R.ShipViaID, R.FOBPoint, R.Freight, R.CurrencyID,
           R.ExchangeRate, R.InvDiscValue, R.SupplierDelNo, R.SupplierDelDate,
           E.LineNumber, E.EntryType, E.EntryID, E.ItemTaxID, E.OrderNumber, E.Description, E.UOMID, E.Quantity,
           E.QtyInvoiced, E.QtyPerUOM, E.UnitCost, E.LineDiscRate, E.UnitCostRMS, E.UnitCostInv, E.OrderEntryID,
           E.InventoryOfflineID, E.Comment, E.Correction
    FROM POD_ReceiptEntry E INNER JOIN POD_Receipt R ON E.ReceiptID = R.ID;

-------------------------------------------------------------------------------------------------
-- Supplier invoices (Status 0 open, 1 posted)
-------------------------------------------------------------------------------------------------

CREATE TABLE POD_Invoice (
    ID INTEGER PRIMARY KEY,
    StoreID int,
    Number nvarchar(20),
    Status int,
    OrderNo nvarchar(20),
    ShipTo nvarchar(255),
    AddrTo nvarchar(255),
    SupplierID int,
    SupplierInvNo nvarchar(30),
    SupplierInvDate datetime,
    DateCreated datetime,
    DatePosted datetime,
    Reference nvarchar(50),
    PurchaserID int,
    CurrencyID int,
    TotalAmount money
);

INSERT INTO POD_Invoice (ID, StoreID, Number, Status, OrderNo, ShipTo, AddrTo, SupplierID, SupplierInvNo, SupplierInvDate, DateCreated, DatePosted, Reference, PurchaserID, CurrencyID, TotalAmount) VALUES
    (1, 1, 'INV-0001', 1, 'PO-0002', 'Main store, 10 Market Square', 'Globex Electronics, 100 Volcano Way', 2, 'GX-7781', datetime('now', 'localtime', 'start of day', '-7 days'), datetime('now', 'localtime', 'start of day', '-7 days', '+10 hours'), datetime('now', 'localtime', 'start of day', '-6 days', '+9 hours'), 'Part invoice', 2, 2, 739.00),
    (2, 1, 'INV-0002', 1, 'PO-0003', 'Main store, 10 Market Square', 'Acme Tools Ltd, 1 Desert Road, Phoenix', 1, 'ACM-5521', datetime('now', 'localtime', 'start of day', '-12 days'), datetime('now', 'localtime', 'start of day', '-12 days', '+10 hours'), datetime('now', 'localtime', 'start of day', '-11 days', '+9 hours'), NULL, 1, 1, 236.85),
    (3, 1, 'INV-0003', 0, NULL, 'Main store, 10 Market Square', NULL, 57, 'MISC-12', datetime('now', 'localtime', 'start of day', '-3 days'), datetime('now', 'localtime', 'start of day', '-3 days', '+10 hours'), NULL, 'Supplier not on file', 0, 1, 64.30);

CREATE TABLE POD_InvoiceEntry (
    ID INTEGER PRIMARY KEY,
    InvoiceID int,
    OrderEntryID int,
    ReceiptEntryID int,
    Description nvarchar(255),
    Quantity float,
    UnitCost money
);

INSERT INTO POD_InvoiceEntry (ID, InvoiceID, OrderEntryID, ReceiptEntryID, Description, Quantity, UnitCost) VALUES
    (1, 1, 4, 1, 'USB-C cable 1m', 60, 2.15),
    (2, 1, 6, 2, 'Smartphone X1', 2, 305.00),
    (3, 2, 8, 3, 'Cordless drill 18V', 5, 44.75),
    (4, 2, 9, 4, 'Handling', 1, 13.10),
    (5, 3, NULL, NULL, 'Sundry packaging', 1, 64.30);

-------------------------------------------------------------------------------------------------
-- Physical inventory counts (Status 1 open, 2 closed)
-------------------------------------------------------------------------------------------------

CREATE TABLE PhysicalInventory (
    ID INTEGER PRIMARY KEY,
    StoreID int,
    Code nvarchar(17),
    Description nvarchar(50),
    Status int,
    OpenTime datetime,
    CloseTime datetime
);

INSERT INTO PhysicalInventory (ID, StoreID, Code, Description, Status, OpenTime, CloseTime) VALUES
    (1, 1, 'PI-Q1', 'Quarterly count, tools and cables', 1, datetime('now', 'localtime', 'start of day', '-3 days', '+7 hours'), NULL),
    (2, 1, 'PI-YEAR', 'Year-end count', 2, datetime('now', 'localtime', 'start of day', '-40 days', '+7 hours'), datetime('now', 'localtime', 'start of day', '-39 days', '+19 hours'));

CREATE TABLE PhysicalInventoryEntry (
    ID INTEGER PRIMARY KEY,
    PhysicalInventoryID int,
    ItemID int,
    Cost money,
    Price money,
    QuantityRefreshed float,
    QuantitySold float,
    QuantityReturned float,
    QuantityXferIn float,
    QuantityXferOut float,
    QuantityToOffline float,
    QuantityFromOffline float,
    QuantityAdjusted float,
    QuantityCounted float,
    CountTime datetime
);

INSERT INTO PhysicalInventoryEntry (ID, PhysicalInventoryID, ItemID, Cost, Price, QuantityRefreshed, QuantitySold, QuantityReturned, QuantityXferIn, QuantityXferOut, QuantityToOffline, QuantityFromOffline, QuantityAdjusted, QuantityCounted, CountTime) VALUES
    (1, 1, 1, 45.50, 89.99, 10, 3, 1, 0, 0, 0, 0, 0, 11, datetime('now', 'localtime', 'start of day', '-2 days', '+10 hours')),
    (2, 1, 2, 12.25, 24.99, 30, 4, 0, 4, 0, 0, 0, 0, 29, datetime('now', 'localtime', 'start of day', '-2 days', '+10 hours', '+20 minutes')),
    (3, 1, 4, 2.10, 9.99, 150, 2, 0, 0, 10, 1, 0, 0, 152, datetime('now', 'localtime', 'start of day', '-2 days', '+11 hours')),
    (4, 2, 1, 44.75, 89.99, 6, 0, 0, 0, 0, 0, 0, 1, 5, datetime('now', 'localtime', 'start of day', '-39 days', '+9 hours'));
