-- The tables of one shop's database, as the shop-database classes read and write them.
-- stubs/shopdb/start.sh loads this file into each shop's database.

-- The shop's company id: one row.
CREATE TABLE company (
    id INTEGER NOT NULL PRIMARY KEY
);

-- The shop's users and their logins.
CREATE TABLE users (
    id INTEGER NOT NULL PRIMARY KEY,
    login VARCHAR(50) NOT NULL
);

-- The shop's products with their stock and norm.
CREATE TABLE products (
    id INTEGER NOT NULL PRIMARY KEY,
    bloz07 VARCHAR(20),
    ean VARCHAR(20),
    name VARCHAR(200) NOT NULL,
    stock NUMERIC(12, 3) DEFAULT 0 NOT NULL,
    norm NUMERIC(12, 3) DEFAULT 0 NOT NULL
);

-- One sold product: the day, the user who sold it, the quantity, its buying and selling values and what the
-- customer paid.
CREATE TABLE sales (
    id INTEGER NOT NULL PRIMARY KEY,
    product_id INTEGER NOT NULL,
    user_id INTEGER NOT NULL,
    sale_date DATE NOT NULL,
    quantity NUMERIC(12, 3) NOT NULL,
    net_buying NUMERIC(12, 2) NOT NULL,
    gross_buying NUMERIC(12, 2) NOT NULL,
    net_selling NUMERIC(12, 2) NOT NULL,
    gross_selling NUMERIC(12, 2) NOT NULL,
    customer_paid NUMERIC(12, 2) NOT NULL
);

CREATE TABLE stock_groups (
    id INTEGER NOT NULL PRIMARY KEY,
    name VARCHAR(100) NOT NULL
);

CREATE TABLE stock_group_items (
    group_id INTEGER NOT NULL,
    product_id INTEGER NOT NULL,
    PRIMARY KEY (group_id, product_id)
);

-- The suppliers' orders; is_open is 1 while lines may be added.
CREATE TABLE supplier_orders (
    id INTEGER NOT NULL PRIMARY KEY,
    symbol VARCHAR(50) NOT NULL,
    supplier VARCHAR(200) NOT NULL,
    is_open SMALLINT DEFAULT 1 NOT NULL
);

-- The ids of order lines, one taken per line.
CREATE SEQUENCE order_line_ids;

CREATE TABLE order_lines (
    id INTEGER NOT NULL PRIMARY KEY,
    company_id INTEGER NOT NULL,
    supplier_order_id INTEGER NOT NULL,
    user_id INTEGER NOT NULL,
    product_id INTEGER NOT NULL,
    order_date DATE NOT NULL,
    order_hour VARCHAR(8) NOT NULL,
    quantity NUMERIC(12, 3) NOT NULL,
    name VARCHAR(200) NOT NULL,
    bloz07 VARCHAR(20)
);
