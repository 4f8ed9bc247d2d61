-- Stand-in for the host program's tables that the module, its view and the stand-ins read.
CREATE TABLE IF NOT EXISTS general_params (
    gp_group_key   text NOT NULL,
    gp_subject_key text NOT NULL,
    gp_key_value   text,
    PRIMARY KEY (gp_group_key, gp_subject_key)
);

CREATE TABLE IF NOT EXISTS accounts (
    ac_account_id bigint PRIMARY KEY,
    ac_track_data text
);

CREATE TABLE IF NOT EXISTS terminals (
    te_terminal_id        integer PRIMARY KEY,
    te_current_account_id bigint NOT NULL DEFAULT 0,
    te_terminal_location  text
);

CREATE TABLE IF NOT EXISTS play_sessions (
    ps_play_session_id bigint PRIMARY KEY,
    ps_account_id      bigint NOT NULL,
    ps_terminal_id     integer NOT NULL,
    ps_status          integer NOT NULL,
    ps_type            integer NOT NULL DEFAULT 0
);

-- The points module's balances.
CREATE TABLE IF NOT EXISTS account_points (
    ap_account_id bigint PRIMARY KEY,
    ap_balance    numeric(18, 2) NOT NULL
);
